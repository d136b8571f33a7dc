using System;

namespace DataAcquisition
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Low-pass Butterworth filter of a given order, made by the bilinear transform as a chain
        /// of second-order sections (and one first-order section for an odd order).
        /// </summary>
        public class ButterworthFilter
        {
            private readonly int order;

            public ButterworthFilter(int order)
            {
                this.order = order;
            }

            /// <summary>
            /// Filters input into output, which may be the same array. With zeroPhase the chain is
            /// run forward and then backward, so the phase shift cancels.
            /// </summary>
            public void Filter(double[] input, double[] output, double cutoff, double sampleRate, bool zeroPhase)
            {
                Array.Copy(input, output, input.Length);
                RunSections(output, input.Length, cutoff, sampleRate);
                if (zeroPhase)
                {
                    Array.Reverse(output, 0, input.Length);
                    RunSections(output, input.Length, cutoff, sampleRate);
                    Array.Reverse(output, 0, input.Length);
                }
            }

            private void RunSections(double[] data, int length, double cutoff, double sampleRate)
            {
                // Pre-warped analogue cutoff.
                double k = Math.Tan(Math.PI * cutoff / sampleRate);
                for (int pair = 0; pair < order / 2; pair++)
                {
                    double q = 1.0 / (2.0 * Math.Sin((2 * pair + 1) * Math.PI / (2.0 * order)));
                    double norm = 1.0 / (1.0 + k / q + k * k);
                    double b0 = k * k * norm;
                    double a1 = 2.0 * (k * k - 1.0) * norm;
                    double a2 = (1.0 - k / q + k * k) * norm;
                    RunSection(data, length, b0, 2.0 * b0, b0, a1, a2);
                }
                if (order % 2 == 1)
                {
                    double norm = 1.0 / (1.0 + k);
                    RunSection(data, length, k * norm, k * norm, 0.0, (k - 1.0) * norm, 0.0);
                }
            }

            private static void RunSection(double[] data, int length, double b0, double b1, double b2, double a1, double a2)
            {
                double x1 = 0.0, x2 = 0.0, y1 = 0.0, y2 = 0.0;
                for (int i = 0; i < length; i++)
                {
                    double x0 = data[i];
                    double y0 = b0 * x0 + b1 * x1 + b2 * x2 - a1 * y1 - a2 * y2;
                    x2 = x1;
                    x1 = x0;
                    y2 = y1;
                    y1 = y0;
                    data[i] = y0;
                }
            }
        }
    }
}
