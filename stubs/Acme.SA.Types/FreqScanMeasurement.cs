// Stand-in for the host platform's services: FreqScanMeasurement (Acme.SA.Types).
namespace Acme.SA.Types
{
    public class FreqScanMeasurement
    {
        public object SignalListDataHandler { get; set; }
    }
}
