// Stand-in for the host platform's measurement engines and signal processing: BandInfo (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class BandInfo
    {
        public double AbsFreq { get; set; }
        public double DeltaPower { get; set; }
        public double OffsetFreq { get; set; }
        public double WorstAbsFreq { get; set; }
        public BandInfo() { }
    }
}
