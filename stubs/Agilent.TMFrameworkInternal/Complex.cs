// Stand-in for the host platform's services: Complex (Agilent.TMFrameworkInternal), a complex number.
using System;

namespace Agilent.TMFrameworkInternal
{
    public struct Complex : IComparable<Complex>
    {
        public Complex(double real, double imaginary) { Real = real; Imaginary = imaginary; }
        public double Real { get; set; }
        public double Imaginary { get; set; }
        public double GetMagnitude() => Math.Sqrt(Real * Real + Imaginary * Imaginary);
        // Complex values order by magnitude.
        public int CompareTo(Complex other) => GetMagnitude().CompareTo(other.GetMagnitude());
        public static Complex operator *(Complex a, Complex b) => new Complex(a.Real * b.Real - a.Imaginary * b.Imaginary, a.Real * b.Imaginary + a.Imaginary * b.Real);
        public static Complex operator *(Complex a, double b) => new Complex(a.Real * b, a.Imaginary * b);
        public static Complex operator -(Complex a, Complex b) => new Complex(a.Real - b.Real, a.Imaginary - b.Imaginary);
        public static Complex operator /(Complex a, Complex b)
        {
            double d = b.Real * b.Real + b.Imaginary * b.Imaginary;
            return new Complex((a.Real * b.Real + a.Imaginary * b.Imaginary) / d, (a.Imaginary * b.Real - a.Real * b.Imaginary) / d);
        }
        public static explicit operator Complex(double value) => new Complex(value, 0);
        public static bool operator ==(Complex a, Complex b) => a.Real == b.Real && a.Imaginary == b.Imaginary;
        public static bool operator !=(Complex a, Complex b) => !(a == b);
        public override bool Equals(object obj) => obj is Complex c && this == c;
        public override int GetHashCode() => Real.GetHashCode() ^ Imaginary.GetHashCode();
        public static Complex operator /(Complex a, double b) => new Complex(a.Real / b, a.Imaginary / b);
    }
}
