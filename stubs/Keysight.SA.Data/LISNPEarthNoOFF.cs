// Stand-in for the host platform's data model: LISNPEarthNoOFF (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LISNPEarthNoOFF
    {
        public static object NoOff { get; set; }
        public static object On { get; set; }
    }
}
