// Stand-in for the host platform's services: Complex (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class Complex
    {
        public double GetMagnitude() => default;
        public double Imaginary { get; set; }
        public double Real { get; set; }
        public Complex(double a0, double a1) { }
        public Complex() { }
    }
}
