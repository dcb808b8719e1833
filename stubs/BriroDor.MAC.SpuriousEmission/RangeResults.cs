// Stand-in for the host platform's measurement engines and signal processing: RangeResults (BriroDor.MAC.SpuriousEmission).
namespace BriroDor.MAC.SpuriousEmission
{
    public class RangeResults
    {
        public object[] ResultTrace { get; set; }
        public object ResultTrace2 { get; set; }
        public System.Collections.ArrayList ResultsRecords { get; set; }
        public int ValidPoints { get; set; }
    }
}
