// Stand-in for the host platform's measurement engines and signal processing: the CombinedWcdma engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class CombinedWcdma
    {
        public enum AcqMethod
        {
            Speed,
            OneFrame,
            Range,
        }
        public class CwcdResults
        {
            public object[] ChannelPowerTable { get; set; }
            public object IqOffset { get; set; }
            public object PeakEvm { get; set; }
            public object RmsEvm { get; set; }
            public object RmsFreqError { get; set; }
            public object RmsMagError { get; set; }
            public object RmsPhaseError { get; set; }
            public object TimeOffset { get; set; }
        }
    }
}
