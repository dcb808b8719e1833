// Stand-in for the host platform's services: InstrumentNoiseFigureDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class InstrumentNoiseFigureDatabase
    {
        public double HighBandGainUncertainty { get; set; }
        public double HighBandStartFreq { get; set; }
        public global::BriroDor.PlatformDatabase.FreqRange[] ImageResponseFreqRanges { get; set; }
        public float[] InstMatchTable { get; set; }
        public float[] InstNFNoPATable { get; set; }
        public float[] InstNFTable { get; set; }
        public double LowBandGainUncertainty { get; set; }
        public double[] NFFreqList { get; set; }
        public double[] NFUncertaintyEnrList { get; set; }
        public float[] NFUncertaintyTable { get; set; }
        public float[] NfeImprovementTable { get; set; }
    }
}
