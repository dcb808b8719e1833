// Stand-in for the host platform's data model: UsbPaRawDataBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UsbPaRawDataBase
    {
        public double[] FreqTable { get; set; }
        public object GainTable { get; set; }
        public object MatchTable { get; set; }
        public object NFTable { get; set; }
    }
}
