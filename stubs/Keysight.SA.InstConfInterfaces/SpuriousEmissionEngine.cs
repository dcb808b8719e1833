// Stand-in for the host platform's data model: SpuriousEmissionEngine (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class SpuriousEmissionEngine
    {
        public class ResultRecord
        {
            public double Amplitude { get; set; }
            public double Frequency { get; set; }
            public double LimitValue { get; set; }
            public bool TestResult { get; set; }
        }
    }
}
