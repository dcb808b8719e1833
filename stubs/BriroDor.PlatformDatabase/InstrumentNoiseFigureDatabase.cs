// Stand-in for the host platform's services: InstrumentNoiseFigureDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class InstrumentNoiseFigureDatabase
    {
        public double HighBandGainUncertainty { get; set; }
        public double HighBandStartFreq { get; set; }
        public global::BriroDor.PlatformDatabase.FreqRange[] ImageResponseFreqRanges { get; set; }
        public object InstMatchTable { get; set; }
        public float[] InstNFNoPATable { get; set; }
        public float[] InstNFTable { get; set; }
        public double LowBandGainUncertainty { get; set; }
        public object NFFreqList { get; set; }
        public object NFUncertaintyEnrList { get; set; }
        public object NFUncertaintyTable { get; set; }
        public object NfeImprovementTable { get; set; }
    }
}
