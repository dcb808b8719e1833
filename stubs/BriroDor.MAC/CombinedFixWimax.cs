// Stand-in for the host platform's measurement engines and signal processing: CombinedFixWimax (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CombinedFixWimax : MacIQMeasBase
    {
        public double ATU { get; set; }
        public double BWRatio { get; set; }
        public object[] BurstLengthTimeArray { get; set; }
        public bool BurstMode { get; set; }
        public int BurstNumber { get; set; }
        public object[] BurstPrefixTimeArray { get; set; }
        public double CaptureOffset { get; set; }
        public bool CaptureSuccess { get; set; }
        public double[] CumulativeAcqTimeList { get; set; }
        public BriroDor.MAC.OFDMEvmBebopHandler.BurstInfoSelType DataModSel { get; set; }
        public object[] EVMLowerLimitArray { get; set; }
        public object[] EVMUpperLimitArray { get; set; }
        public int EqTraining { get; set; }
        public double GuardInt { get; set; }
        public object[] HoppingFreqList { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataAllVr { get; set; }
        public double[] LimitValueRelArray { get; set; }
        public static int MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public int MeasInt { get; set; }
        public int MeasOffset { get; set; }
        public bool MirrorFreq { get; set; }
        public object[] ModAccuracyEnableList { get; set; }
        public bool ModAccuracyOn { get; set; }
        public double ModDiffFlatnessLimitLower { get; set; }
        public double ModDiffFlatnessLimitUpper { get; set; }
        public BriroDor.Instrument.InstrumentShared.DataModFmtType ModFormat { get; set; }
        public double[] ModScalerReslutsTable { get; set; }
        public double[] ModSpecFlatnessLimitLower { get; set; }
        public double[] ModSpecFlatnessLimitUpper { get; set; }
        public double PresetProfile { get; set; }
        public double RBWSetting { get; set; }
        public int ResLen { get; set; }
        public int ResLenMax { get; set; }
        public BriroDor.MAC.OFDMEvmBebopHandler.BurstInfoSelType ResLenSel { get; set; }
        public bool RfEnvelopeOn { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> RfEnvelopeTrace { get; set; }
        public bool SemFreqHopping { get; set; }
        public double[] SemResultsTable { get; set; }
        public double SrchLen { get; set; }
        public int SubcarNum { get; set; }
        public int SubcarSel { get; set; }
        public int SubchanIdx { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] SubframeInfoVrTable { get; set; }
        public bool TrackAmp { get; set; }
        public bool TrackPhase { get; set; }
        public bool TrackTiming { get; set; }
        public object[] TxOutputEnableList { get; set; }
        public bool TxOutputSpecOn { get; set; }
        public bool TxPowerAverageState { get; set; }
        public object[] TxPowerEnableList { get; set; }
        public double[] TxPowerResultsTable { get; set; }
        public double symTimeAdj { get; set; }
    }
}
