// Stand-in for the host platform's services: Complex (Agilent.TMFrameworkInternal), a complex number.
using System;

namespace Agilent.TMFrameworkInternal
{
    public struct Complex
    {
        public Complex(double real, double imaginary) { Real = real; Imaginary = imaginary; }
        public double Real { get; set; }
        public double Imaginary { get; set; }
        public double GetMagnitude() => Math.Sqrt(Real * Real + Imaginary * Imaginary);
        public static Complex operator *(Complex a, Complex b) => new Complex(a.Real * b.Real - a.Imaginary * b.Imaginary, a.Real * b.Imaginary + a.Imaginary * b.Real);
    }
}
