// Stand-in for the host platform's data model: AutoConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AutoConfig
    {
        public static object FastModeRadioStdAndMeasErrorMsg { get; set; }
        public static object RadioStdAndMeasErrorMsg { get; set; }
    }
}
