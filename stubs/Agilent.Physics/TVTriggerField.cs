// Stand-in for the host platform's physics and hardware layer: TVTriggerField (Agilent.Physics).
namespace Agilent.Physics
{
    public class TVTriggerField
    {
        public static object Both { get; set; }
        public static Agilent.Physics.TVTriggerField Field1 { get; set; }
        public static object One { get; set; }
        public static object Two { get; set; }
    }
}
