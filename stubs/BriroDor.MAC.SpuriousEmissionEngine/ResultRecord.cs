// Stand-in for the host platform's measurement engines and signal processing: ResultRecord (BriroDor.MAC.SpuriousEmissionEngine).
namespace BriroDor.MAC.SpuriousEmissionEngine
{
    public class ResultRecord
    {
        public double Amplitude { get; set; }
        public double Frequency { get; set; }
        public double LimitValue { get; set; }
        public int RangeNumber { get; set; }
        public bool TestResult { get; set; }
    }
}
