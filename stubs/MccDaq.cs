// Stand-in for the Measurement Computing board driver (MccDaq), a device that cannot be had here:
// a simulated 16-bit board with bipolar and unipolar ranges. AInScan reads its input voltages, one
// a line and in order, from the text file that the environment variable MCCDAQ_INPUT names (0 V
// where the file ends or is not set); the digital port writes are printed on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MccDaq
{
    public enum ErrorReporting { PrintAll }
    public enum ErrorHandling { DontStop }
    public enum Range { Bip1Volts, Bip2Volts, Bip5Volts, Bip10Volts, Uni5Volts, Uni10Volts }
    public enum ScanOptions { Default, Foreground, Background }
    public enum DigitalPortType { }
    public enum DigitalPortDirection { DigitalOut }
    public enum DigitalLogicState { Low, High }
    public enum FunctionType { AiFunction }

    public class ErrorInfo
    {
    }

    public static class MccService
    {
        private static readonly Dictionary<int, ushort[]> buffers = new Dictionary<int, ushort[]>();
        private static int lastHandle;

        internal static ushort[] Buffer(int handle) => buffers[handle];

        public static ErrorInfo ErrHandling(ErrorReporting reporting, ErrorHandling handling)
        {
            return new ErrorInfo();
        }

        public static int WinBufAlloc(int count)
        {
            buffers[++lastHandle] = new ushort[count];
            return lastHandle;
        }

        public static ErrorInfo WinBufFree(int handle)
        {
            buffers.Remove(handle);
            return new ErrorInfo();
        }

        /// <summary>Copies count points of the buffer, from firstPoint on, into first and the elements after it.</summary>
        public static unsafe ErrorInfo WinBufToArray(int handle, out ushort first, int firstPoint, int count)
        {
            ushort[] buffer = buffers[handle];
            first = buffer[firstPoint];
            fixed (ushort* target = &first)
            {
                for (int i = 0; i < count; i++)
                    target[i] = buffer[firstPoint + i];
            }
            return new ErrorInfo();
        }
    }

    public class BoardConfiguration
    {
        private readonly int boardNumber;

        public BoardConfiguration(int boardNumber)
        {
            this.boardNumber = boardNumber;
        }

        public ErrorInfo SetNumAdChans(int count)
        {
            return new ErrorInfo();
        }

        /// <summary>
        /// This stub gives the board number as the board type, unlike the real driver, which
        /// reports the device's type code.
        /// </summary>
        public ErrorInfo GetBoardType(out int boardType)
        {
            boardType = boardNumber;
            return new ErrorInfo();
        }
    }

    public class MccBoard
    {
        private const int FullScaleCounts = 65535;

        private readonly int boardNumber;

        public MccBoard(int boardNumber)
        {
            this.boardNumber = boardNumber;
            BoardConfig = new BoardConfiguration(boardNumber);
        }

        public BoardConfiguration BoardConfig { get; }

        private static double FullScale(Range range)
        {
            switch (range)
            {
                case Range.Bip1Volts: return 1.0;
                case Range.Bip2Volts: return 2.0;
                case Range.Bip5Volts:
                case Range.Uni5Volts: return 5.0;
                default: return 10.0;
            }
        }

        /// <summary>The lowest voltage of the range: 0 V on a unipolar range.</summary>
        private static double Bottom(Range range) => range == Range.Uni5Volts || range == Range.Uni10Volts ? 0.0 : -FullScale(range);

        /// <summary>
        /// The channels, rate and scan options are ignored, and rate comes back unchanged. Each
        /// call reads the file from its first line, so all channels share one series. A Background
        /// scan is already complete on return, unlike the real driver, which returns while the scan
        /// is still running.
        /// </summary>
        public ErrorInfo AInScan(int lowChannel, int highChannel, int count, ref int rate, Range range, int memHandle, ScanOptions options)
        {
            string inputPath = Environment.GetEnvironmentVariable("MCCDAQ_INPUT");
            string[] lines = string.IsNullOrEmpty(inputPath) ? new string[0] : File.ReadAllLines(inputPath);
            double fullScale = FullScale(range), bottom = Bottom(range);
            ushort[] buffer = MccService.Buffer(memHandle);
            for (int i = 0; i < count; i++)
            {
                double volts = i < lines.Length ? double.Parse(lines[i], CultureInfo.InvariantCulture) : 0.0;
                double counts = Math.Round((volts - bottom) / (fullScale - bottom) * FullScaleCounts);
                buffer[i] = (ushort)Math.Max(0.0, Math.Min(FullScaleCounts, counts));
            }
            return new ErrorInfo();
        }

        public ErrorInfo ToEngUnits(Range range, ushort dataValue, out float engUnits)
        {
            double fullScale = FullScale(range), bottom = Bottom(range);
            engUnits = (float)(dataValue * (fullScale - bottom) / FullScaleCounts + bottom);
            return new ErrorInfo();
        }

        public ErrorInfo StopBackground(FunctionType function)
        {
            return new ErrorInfo();
        }

        public ErrorInfo DConfigPort(DigitalPortType port, DigitalPortDirection direction)
        {
            Console.WriteLine("Board {0}: DConfigPort port {1} {2}", boardNumber, port, direction);
            return new ErrorInfo();
        }

        public ErrorInfo DBitOut(DigitalPortType port, int bitNumber, DigitalLogicState state)
        {
            Console.WriteLine("Board {0}: DBitOut port {1} bit {2} {3}", boardNumber, port, bitNumber, state);
            return new ErrorInfo();
        }
    }
}
