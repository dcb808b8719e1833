// Stand-in for the host platform's physics and hardware layer: UserPortLine (Agilent.Physics).
namespace Agilent.Physics
{
    public class UserPortLine
    {
        public static Agilent.Physics.UserPortLine GROUND { get; set; }
        public static Agilent.Physics.UserPortLine L1 { get; set; }
        public static Agilent.Physics.UserPortLine L2 { get; set; }
        public static Agilent.Physics.UserPortLine L3 { get; set; }
        public static object Line { get; set; }
        public static Agilent.Physics.UserPortLine Line1 { get; set; }
        public static Agilent.Physics.UserPortLine Line2 { get; set; }
        public static Agilent.Physics.UserPortLine Line3 { get; set; }
        public static Agilent.Physics.UserPortLine Line4 { get; set; }
        public static object NONE { get; set; }
    }
}
