// Stand-in for the host platform's data model: UsbPaRawDataBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UsbPaRawDataBase
    {
        public double[] FreqTable { get; set; }
        public double[] GainTable { get; set; }
        public double[] MatchTable { get; set; }
        public double[] NFTable { get; set; }
    }
}
