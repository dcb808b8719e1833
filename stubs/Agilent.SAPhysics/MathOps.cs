// Stand-in for the host platform's physics and hardware layer: MathOps (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class MathOps
    {
        public const double Giga = 1e9;
        public const double Mega = 1e6;
        public const double Micro = 1e-6;
        public const double Milli = 1e-3;
        public const double Nano = 1e-9;
    }
}
