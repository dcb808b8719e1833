// Stand-in for the host platform's data model: MechAttenStep (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MechAttenStep
    {
        public static object STEP_10DB { get; set; }
        public static object STEP_2DB { get; set; }
    }
}
