// Stand-in for the host platform's measurement engines and signal processing: RFInputPowerRange (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RFInputPowerRange : IRFInputPowerRange
    {
        protected virtual double GetCenterFreq(BriroDor.InstInterfaces.IDataDictionary data) { return default; }
        protected virtual double GetPeakPower(BriroDor.InstInterfaces.IDataDictionary data) { return default; }
        protected virtual double GetPeakToAvgRatio(BriroDor.InstInterfaces.IDataDictionary data) { return default; }
        protected virtual BriroDor.MAC.PowerRangingMode GetRangeMode(BriroDor.InstInterfaces.IDataDictionary data) { return default; }
        public void CopyFrom(BriroDor.MAC.RFInputPowerRange source) { }
        public void Setup(Keysight.SA.Data.DataDictionary dataDictionary) { }
        public double[] CenterFrequency { get; set; }
        public object[] ExternalAtten { get; set; }
        public double[] MixerLevelOffset { get; set; }
        public int NumAcquistions { get; set; }
        public double[] PeakPower { get; set; }
        public double[] PeakToAveragePowerRatio { get; set; }
        public BriroDor.MAC.PowerRangingMode[] RangingMode { get; set; }
        public RFInputPowerRange() { }
    }
}
