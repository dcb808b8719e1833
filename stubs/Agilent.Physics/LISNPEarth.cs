// Stand-in for the host platform's physics and hardware layer: LISNPEarth (Agilent.Physics).
namespace Agilent.Physics
{
    public class LISNPEarth
    {
        public static Agilent.Physics.LISNPEarth FLO { get; set; }
        public static Agilent.Physics.LISNPEarth Floating { get; set; }
        public static Agilent.Physics.LISNPEarth GRO { get; set; }
        public static Agilent.Physics.LISNPEarth Grounded { get; set; }
        public static object NONE { get; set; }
    }
}
