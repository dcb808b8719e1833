// Stand-in for the host platform's physics and hardware layer: MathOps (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class MathOps
    {
        public static int Giga { get; set; }
        public static int Mega { get; set; }
        public static double Micro { get; set; }
        public static double Milli { get; set; }
        public static int Nano { get; set; }
    }
}
