// Stand-in for CenterSpace NMath (commercial numerics): the complex vector and the 1-D FFTs that the
// program uses, handed on to MathNet.Numerics. The forward transform is unscaled; the backward one is
// scaled by 1/n once SetScaleFactorByLength has been called.
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace CenterSpace.NMath.Core
{
    public struct DoubleComplex
    {
        public static readonly DoubleComplex Zero = new DoubleComplex(0.0, 0.0);

        public DoubleComplex(double real, double imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        public double Real { get; }
        public double Imaginary { get; }
    }

    public class DoubleComplexVector
    {
        internal readonly Complex[] Values;

        /// <summary>
        /// This stub's vector can only be built from a Complex array inside its own assembly,
        /// unlike NMath, whose DoubleComplexVector has public constructors.
        /// </summary>
        internal DoubleComplexVector(Complex[] values)
        {
            Values = values;
        }

        public int Length => Values.Length;

        public DoubleComplex this[int index]
        {
            get => new DoubleComplex(Values[index].Real, Values[index].Imaginary);
            set => Values[index] = new Complex(value.Real, value.Imaginary);
        }
    }

    public class DoubleComplexForward1DFFT
    {
        public DoubleComplexForward1DFFT(int length)
        {
        }

        public DoubleComplexVector FFT(DoubleComplexVector signal)
        {
            Complex[] values = (Complex[])signal.Values.Clone();
            Fourier.Forward(values, FourierOptions.NoScaling);
            return new DoubleComplexVector(values);
        }
    }

    public class DoubleComplexBackward1DFFT
    {
        private FourierOptions options = FourierOptions.NoScaling;

        public DoubleComplexBackward1DFFT(int length)
        {
        }

        public void SetScaleFactorByLength()
        {
            options = FourierOptions.AsymmetricScaling;
        }

        public DoubleComplexVector FFT(DoubleComplexVector spectrum)
        {
            Complex[] values = (Complex[])spectrum.Values.Clone();
            Fourier.Inverse(values, options);
            return new DoubleComplexVector(values);
        }
    }
}
