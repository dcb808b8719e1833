// Stand-in for the host platform's data model: UsbPaRawDataBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UsbPaRawDataBase
    {
        public double[] FreqTable { get; set; }
        public float[] GainTable { get; set; }
        public float[] MatchTable { get; set; }
        public float[] NFTable { get; set; }
    }
}
