// Stand-in for the host platform's measurement engines and signal processing: WlanEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class WlanEvmMac : MacEngineBase
    {
        public enum SegmentType
        {
        }
        public void Dispose() { }
        public static bool IsTwo80(BriroDor.Types.WLANRadioStandard radioStandard) { return default; }
        public void ReprocessResults() { }
        public void SaveCaptureResults(object iqDataTable) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AcquisitionPoints { get; set; }
        public double AcquisitionTime { get; set; }
        public int ActiveRuIndex { get; set; }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCounter { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool BebopSuccess { get; set; }
        public int BurstIndex { get; set; }
        public int BurstNumberInOnAcqSegm2 { get; set; }
        public int BurstNumberInOneAcq { get; set; }
        public bool BurstSearchOnOff { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public bool CaptureSuccess { get; set; }
        public const int CarrierSuppression = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.CARRIERSUPPRESSION;
        public double CenterFrequency { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double DSSSChipRate { get; set; }
        public double DSSSClockAdjust { get; set; }
        public bool DSSSDataModAuto { get; set; }
        public int DSSSDataModFmtIn { get; set; }
        public int DSSSDescramble { get; set; }
        public bool DSSSEqFilt { get; set; }
        public double DSSSEqFiltAlpha { get; set; }
        public int DSSSEqFiltLen { get; set; }
        public bool DSSSIQNormalize { get; set; }
        public int DSSSMeasFilter { get; set; }
        public int DSSSMeasInterval { get; set; }
        public int DSSSMeasOffset { get; set; }
        public bool DSSSMirrorFreq { get; set; }
        public int DSSSRefFilter { get; set; }
        public int DSSSResLenIn { get; set; }
        public int DSSSResLenMax { get; set; }
        public bool DSSSResultLengthAuto { get; set; }
        public bool DSSSTrkPhase { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DetAllBursts { get; set; }
        public int DetBurstNum { get; set; }
        public bool DiagBebopLogOn { get; set; }
        public bool DiagBebopLogOverwrite { get; set; }
        public bool DiagLogBebopParameters { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssDataUnitDemodBitsV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssEvmMeasuredDataV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssEvmV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssHeaderDemodBitsV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssMagErrV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssPhaseErrV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssPreambleDemodBitsV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DsssTotalDemodBitsV { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableFlatness { get; set; }
        public bool EvmNoiseCorrection { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public bool FirstRunBebop { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FlatnessLowerLimitV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FlatnessUpperLimitV { get; set; }
        public double FreqencySegment1 { get; set; }
        public double FreqencySegment2 { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFPathSelectionScheme IFPathSelectionScheme { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IgnoreInvalidBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVrSeg2 { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double LowerLimitSegmentA { get; set; }
        public double LowerLimitSegmentB { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MACHEADERVector { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double McFilterPassBW { get; set; }
        public double McFilterTransBW { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public const int ModAvgBurstPower = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.AVGBURSTPOWER;
        public const int ModAvgInBandEmission = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.AVG_INBAND_EMISSION;
        public const int ModCPEErrDeg = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.COMMONPILOTERRORDEGREE;
        public const int ModCPEErrSpl = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.COMMONPILOTERROR;
        public const int ModClockError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.CLOCKERROR;
        public const int ModDataEvm = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.DATAEVM;
        public const int ModDataEvmByPercent = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.DATAEVM_IN_PCT;
        public const int ModFreqError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.MEANFREQERROR;
        public const int ModGainImbalance = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.GAINIMBALANCE;
        public const int ModIqOffset = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.IQOFFSET;
        public const int ModMaxInBandEmission = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION;
        public const int ModMaxInBandEmissionRuIdx = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION_RU_IDX;
        public const int ModMaxInBandEmissionSymbolIdx = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION_SYM_IDX;
        public const int ModPeakBurstPower = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKBURSTPOWER;
        public const int ModPeakEvm = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKEVM;
        public const int ModPeakEvmByPercent = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKEVM_IN_PCT;
        public const int ModPeakEvmIndex = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.MAX_PEAK_EVM_IDX;
        public const int ModPeakMagError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR;
        public const int ModPeakMagErrorIndex = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR_INDEX;
        public const int ModPeakPhaseError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR;
        public const int ModPeakPhaseErrorIndex = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR_INDEX;
        public const int ModPeakToAvgRatio = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PEAKTOAVGRATIO;
        public const int ModPilotEvm = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PILOTEVM;
        public const int ModPilotEvmByPercent = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.PILOTEVM_IN_PCT;
        public const int ModQuadError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.QUADRERROR;
        public const int ModRmsEvm = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.RMSEVM;
        public const int ModRmsEvmByPercent = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.RMSEVMINPCT;
        public const int ModRmsMagError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.RMSMAGERROR;
        public const int ModRmsPhaseError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.RMSPHASEERROR;
        public double[] ModScalerReslutsTable { get; set; }
        public double[] ModScalerReslutsTableSegm2 { get; set; }
        public const int ModTimingError = (int)Keysight.SA.Data.ResultsCalc.SEM_OFFSET_NUMBER.IQ_TIMING_SKEW;
        public static int ModTimingError2 { get; set; }
        public int OFDM11acFreqSync { get; set; }
        public int OFDM11acMIMOUsageType { get; set; }
        public bool OFDM11acTwo80AvoidImage { get; set; }
        public int OFDM11acTxChans { get; set; }
        public int OFDM11acUserSel { get; set; }
        public int OFDM11axLTFSize { get; set; }
        public int OFDM11axLTFSizeModeSel { get; set; }
        public float[] OFDM11axMcsPerUserV { get; set; }
        public float[] OFDM11axModulationFormatPerUserV { get; set; }
        public float[] OFDM11axNumOfStsPerUserV { get; set; }
        public float[] OFDM11axNumOfTxChainsPerRuV { get; set; }
        public bool OFDM11axRuAllocation { get; set; }
        public float[] OFDM11axRuSizeV { get; set; }
        public bool[] OFDM11axRuStateV { get; set; }
        public int OFDM11axSIGBSymbols { get; set; }
        public bool OFDM11axUpper80M { get; set; }
        public float[] OFDM11axnumOfUsersPerRuV { get; set; }
        public bool OFDMCarrIQEstimation { get; set; }
        public bool OFDMDataModAuto { get; set; }
        public int OFDMDataModFmtIn { get; set; }
        public int OFDMDataModFmtSel { get; set; }
        public int OFDMEqTraining { get; set; }
        public int OFDMFFTLength { get; set; }
        public bool OFDMFromHTSIG { get; set; }
        public double OFDMGuardIntervalLength { get; set; }
        public int OFDMGuardIntervalSel { get; set; }
        public double OFDMHESubcarrierSpacing { get; set; }
        public bool OFDMIQCompensation { get; set; }
        public bool OFDMIQGainImbalanceCompensation { get; set; }
        public bool OFDMIQNormalize { get; set; }
        public bool OFDMIQQuadratureErrorCompensation { get; set; }
        public bool OFDMIQTimingSkewCompensation { get; set; }
        public int OFDMMaximumResultLength { get; set; }
        public int OFDMMeasInterval { get; set; }
        public int OFDMMeasOffset { get; set; }
        public bool OFDMMirrorFreq { get; set; }
        public int OFDMResLenIn { get; set; }
        public bool OFDMResultLengthAuto { get; set; }
        public int OFDMSubcarrierIndex { get; set; }
        public int OFDMSubcarrierSel { get; set; }
        public double OFDMSubcarrierSpacing { get; set; }
        public double OFDMSymTimeAdj { get; set; }
        public int OFDMSymTimeAdjSel { get; set; }
        public int OFDMSyncType { get; set; }
        public bool OFDMTrkAmp { get; set; }
        public int OFDMTrkMode { get; set; }
        public bool OFDMTrkPhase { get; set; }
        public bool OFDMTrkTiming { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11NBurstInfoV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11acTXBFCalAngleV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11acTXBFCalMagV { get; set; }
        public double Ofdm11acTXBFGain { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11acUserInfoV { get; set; }
        public float[] Ofdm11acVhtSigABitV { get; set; }
        public float[] Ofdm11acVhtSigBBitV { get; set; }
        public float[] Ofdm11ahSigABitV { get; set; }
        public float[] Ofdm11ahSigBBitV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11ahSigBitV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11axHESigABitV { get; set; }
        public float[] Ofdm11axHESigBBitV1 { get; set; }
        public float[] Ofdm11axHESigBBitV2 { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11axInbandEmissionV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11axUnusedToneErrorV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11nHtSigBitV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11nLSigBitV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Ofdm11nStatePos { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmDemodBitsV { get; set; }
        public bool OfdmEnableDecode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmEvmMeasuredDataV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmEvmVsCarrierV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmEvmVsSymbolV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmIqGainImbV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmIqQuarErrorV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmIqTimeSkewV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OfdmPreFreqErrV { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.Types.WLANRadioStandard RadioStd { get; set; }
        public bool RadioStdAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SIGBitsVector { get; set; }
        public BriroDor.MAC.WlanEvmMac.SegmentType SegmentNum { get; set; }
        public bool SmoothEqFilt { get; set; }
        public int SmoothEqFiltLen { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SpectralFlatnessV { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int SumBurstNumber { get; set; }
        public bool SymClkErrComp { get; set; }
        public double UpperLimitSegmentA { get; set; }
        public double UpperLimitSegmentB { get; set; }
        public bool UseMcFilter { get; set; }
        public bool UsePreSelector { get; set; }
        public bool fofdmEqUseLLtf { get; set; }
        public bool isBurstInvalid { get; set; }
    }
}
