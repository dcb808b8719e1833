// Stand-in for the host platform's data model: HMD (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HMD
    {
        public static string IFGainState { get; set; }
        public static string LoMode { get; set; }
    }
}
