// Stand-in for the host platform's data model: PowerMeterResolution (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PowerMeterResolution
    {
        public static object High { get; set; }
        public static object Normal { get; set; }
    }
}
