// Stand-in for the host platform's measurement engines and signal processing: MicrowavePathStateUtility (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class MicrowavePathStateUtility
    {
        public static object SetupLowBandSwitchBypass(Keysight.SA.Data.DataDictionary p0) { return default; }
        public static object SetupUsePreselector(Keysight.SA.Data.DataDictionary p0) { return default; }
    }
}
