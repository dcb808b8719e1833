// Stand-in for the host platform's measurement engines and signal processing: the Orfs engine (BriroDor.MAC), with its types.
// Execute measures the simulated signal (SimulatedInput): each carrier's reference power at its frequency, and at each
// offset of the multi-offset lists, the single offset or across the swept span the power in the offset's bandwidth
// (modulation and switching alike, the simulated carrier being steady), absolute and relative to the reference.
// Its demodulation is a plain stand-in: an ideal burst, synchronised.
namespace BriroDor.MAC
{
    public class Orfs : BriroDor.MAC.MacEngineBase
    {
        public class BandInfo
        {
            public double AbsFreq { get; set; }
            public double DeltaPower { get; set; }
            public bool IsInner { get; set; }
            public double OffsetFreq { get; set; }
            public double WorstAbsFreq { get; set; }
            public BandInfo() { }
        }
        public class EarlyTermUtil
        {
        }
        // The ORFS method: the multi-offset method (Multi, Multiple, DiscreteMethod) first, as the
        // measurement's default; the single offset; the swept method (SweptList for its settings,
        // SweptMethod). The other names are other measurements' methods.
        public enum MeasMethod
        {
            MultiOffset = 0,
            Multi = 0,
            Multiple = 0,
            DiscreteMethod = 0,
            SingleOffset = 1,
            Single = 1,
            Swept = 2,
            SweptList = 2,
            SweptMethod = 2,
            SweptSwitching = 3,
            Adaptive = 4,
            Normal = 5,
            Time,
            Beam,
            SINGLEBURSTSLOT,
            MULTIBURSTSYNCHOPPING,
            StandardOrfs,
            ModFilterSweep,
            Noise,
            UserOffset,
            DiscreteSingleOffset,
        }
        public enum MeasType
        {
            OFFSwitching,
            Adaptive,
            Modulation,
            Offset,
            Both,
            Trans,
            Mod,
            SpectrumOnly,
            ModulationOnly,
            TransientOnly,
            SwitchSpectrum,
            ModSpectrum,
            ModOnly,
            SwitchingOnly,
            Transient,
            FullFrameMod,
            ModAndTransient,
            TxSpectrum,
            ModAndTxSpectrum,
            ModSpectrumSwitching,
            SwitchingTransient,
            FullFrameModSpectrum,
            HIGHSPEED,
            NORMAL,
            Ali,
            Fast,
            Beam,
        }
        public class MicrowavePathStateUtility
        {
            public static object SetupLowBandSwitchBypass(Keysight.SA.Data.DataDictionary dataDictionary) { return default; }
            public static object SetupUsePreselector(Keysight.SA.Data.DataDictionary dataDictionary) { return default; }
        }
        public enum ModAverage
        {
            RMS,
            RMSVoltage,
            ReplaceAverage,
        }
        public enum NonContiguousRegion
        {
            HighBand,
            Inner,
            InnerAdaptiveOrfs,
            OptimizedOrfs,
            Outer,
            OuterAdaptiveOrfs,
            CONTIGUOUS,
            Exclude,
            Future,
            Insensitive,
            InterCarrier,
            Lower,
            Off,
            Past,
            Up,
        }
        public class PeakSearch
        {
        }
        public enum PowRefCarrierType
        {
            Highest,
            Automatic,
            AbsoluteFrequency,
            Carrier,
        }
        public enum TargetOffset
        {
            Both,
            Lower,
            LowerSideband,
            Maintain,
            None,
            Upper,
            UpperSideband,
        }
        public enum TestLimitExceptionType
        {
            Multicarrier,
            Adaptive,
            MDS50,
            Off,
            Custom,
            ListSweep,
            Extended,
        }
        public enum TransRefPowerType
        {
            PowerVsTime,
            RMS,
        }
        const double NoResult = -999.0;

        public override void Execute()
        {
            int carriers = System.Math.Max(NumOfCarriers, 1);
            ModCarrRefPowerList = new double[carriers];
            ModCarrRefPowerFor100kRbwList = new double[carriers];
            ModCarrRefPowerFor300kRbwList = new double[carriers];
            TransCarrRefPowerList = new double[carriers];
            for (int c = 0; c < carriers; c++)
            {
                double f = CarrierFrequency(c);
                ModCarrRefPowerList[c] = PowerAt(f, Rbw(ModCarrRbw, 0, 30e3));
                ModCarrRefPowerFor100kRbwList[c] = PowerAt(f, 100e3);
                ModCarrRefPowerFor300kRbwList[c] = PowerAt(f, 300e3);
                TransCarrRefPowerList[c] = PowerAt(f, Rbw(SwitchingOffsetRbw, 0, 300e3));
            }
            int refIndex = RefCarrier >= 1 && RefCarrier <= carriers ? RefCarrier - 1 : 0;
            ActualRefCarrier = refIndex + 1;
            double modRef = ModRefPowerAuto ? ModCarrRefPowerList[refIndex] : ModRefPower;
            double transRef = TransRefPowerAuto ? TransCarrRefPowerList[refIndex] : TransRefPower;
            if (ModRefPowerAuto) ModRefPower = modRef;
            if (TransRefPowerAuto) TransRefPower = transRef;
            double center = CarrierFrequency(refIndex);

            // Multi-offset: four values an offset (lower relative, lower absolute, upper relative, upper absolute),
            // the modulation block of all offsets first, then the switching block.
            int offsets = MultiCarrierLimitException && MultiOffsetFrequencyList == BriroDor.Types.MultiOffsetFreqencyList.LimitedCustom ? 41 : 15;
            MultiOffsetResults = new double[offsets * 8];
            for (int i = 0; i < offsets; i++)
            {
                FillOffset(MultiOffsetResults, i * 4, i < NumModOffsets, center, Value(ModulationOffsetFrequency, i), Rbw(ModulationOffsetRbw, i, 30e3), modRef);
                FillOffset(MultiOffsetResults, (offsets + i) * 4, i < NumTransOffsets, center, Value(SwitchingOffsetFrequency, i), Rbw(SwitchingOffsetRbw, i, 30e3), transRef);
            }

            // Single offset: modulation relative and absolute, switching relative and absolute, at the offset.
            double single = PowerAt(center + SingleOffsetFrequency, Rbw(ModulationOffsetRbw, 1, 30e3));
            double singleTrans = PowerAt(center + SingleOffsetFrequency, Rbw(SwitchingOffsetRbw, 1, 30e3));
            SingleOffsetResults = new double[] { single - modRef, single, singleTrans - transRef, singleTrans };

            // Swept: the spectrum across the span around the carrier.
            int points = DtdSweptPoints > 1 ? DtdSweptPoints : 1001;
            double[] spectrum = SimulatedInput.SpectrumDbm(center, SweptSpan > 0 ? SweptSpan : 1.8e6, ResolutionBW > 0 ? ResolutionBW : 30e3, points);
            SweptSpectrumTrace = Trace(spectrum);
            SweptSpectrumTrace2 = Trace(spectrum);
            SweptSpectrumTrace3 = Trace(spectrum);
            AveragePercentage = 100;
            base.Execute();
        }

        // The carrier list holds each carrier's frequency; the reference carrier sits at the centre frequency.
        double CarrierFrequency(int carrier) => CenterFrequency + Value(CarrierFrequencyOffsetList, carrier) - Value(CarrierFrequencyOffsetList, RefCarrier > 0 ? RefCarrier - 1 : 0);

        static double Value(double[] list, int index) => list != null && index < list.Length ? list[index] : 0.0;

        static double Rbw(double[] list, int index, double fallback) => Value(list, index) > 0 ? list[index] : fallback;

        internal static double PowerAt(double frequency, double rbw) => SimulatedInput.SegmentDbm(frequency, frequency, rbw, 2)[0];

        static void FillOffset(double[] results, int at, bool measured, double center, double offset, double rbw, double reference)
        {
            double lower = measured ? PowerAt(center - offset, rbw) : NoResult, upper = measured ? PowerAt(center + offset, rbw) : NoResult;
            results[at] = measured ? lower - reference : NoResult;
            results[at + 1] = lower;
            results[at + 2] = measured ? upper - reference : NoResult;
            results[at + 3] = upper;
        }

        static Agilent.Common.MemoryManager.ArraySegmentEx<float> Trace(double[] values)
        {
            var trace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            trace.Resize(values.Length);
            for (int i = 0; i < values.Length; i++) trace[i] = (float)values[i];
            return trace;
        }

        public event System.EventHandler AvgCounterUpdated;
        public event System.EventHandler DemodCompleted;
        public event System.EventHandler PartialUpdate;
        // The demodulation of an ideal burst: it finds its sync and reports done.
        public void ExecuteDemod() { SyncFailed = false; DemodCompleted?.Invoke(this, System.EventArgs.Empty); }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public int ActualRefCarrier { get; set; }
        public double ActualSweepTime { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public int AverageBursts { get; set; }
        public double AveragePercentage { get; set; }
        public bool AverageState { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public BriroDor.Types.GsmBtsClass BtsClass { get; set; }
        public bool BypassElecAttenuation { get; set; }
        public int CarrFreqAllocBreakPt { get; set; }
        public double CarrFreqAllocSeparation { get; set; }
        public BriroDor.Types.GsmCarrFreqAllocation CarrFreqAllocation { get; set; }
        public double[] CarrPowerList { get; set; }
        public double[] CarrierFrequencyOffsetList { get; set; }
        public double[] CarrierIntervalArray { get; set; }
        public BriroDor.Types.YesNoType[] CarrierPwrPresentArray { get; set; }
        public double CenterFrequency { get; set; }
        public double CenterFrequencyOffset { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodEdgeHb16QamSlot { get; set; }
        public bool DemodEdgeHb32QamSlot { get; set; }
        public bool DemodEdgeHbQpskSlot { get; set; }
        public bool DemodEdgeNb16QamSlot { get; set; }
        public bool DemodEdgeNb32QamSlot { get; set; }
        public bool DemodEdgeNb8PskSlot { get; set; }
        public bool DemodGsmAccessSlot { get; set; }
        public bool DemodGsmNormalSlot { get; set; }
        public bool DemodGsmSyncSlot { get; set; }
        public bool DemodOscDLSlotFlag { get; set; }
        public int DtdSweptPoints { get; set; }
        public double ElecAttenuation { get; set; }
        public double[] ExceptionLowerFreqArray { get; set; }
        public int[] ExceptionLowerFreqBandModeArray { get; set; }
        public int[] ExceptionLowerPointModeList { get; set; }
        public int[] ExceptionLowerStartPoint { get; set; }
        public int[] ExceptionLowerStopPoint { get; set; }
        public double[] ExceptionUpperFreqArray { get; set; }
        public int[] ExceptionUpperFreqBandModeArray { get; set; }
        public int[] ExceptionUpperPointModeList { get; set; }
        public int[] ExceptionUpperStartPoint { get; set; }
        public int[] ExceptionUpperStopPoint { get; set; }
        public double ExternalAtten { get; set; }
        public bool FastAverage { get; set; }
        public bool FastPeakDet { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FrameTriggerOffset { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public BriroDor.Types.PeriodTrigSyncSource FrameTriggerSyncSource { get; set; }
        public object GateControl { get; set; }
        public double GateDelay { get; set; }
        public double GateDuration { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.GateSource GateSource { get; set; }
        public bool HighSymbolRateModeFlag { get; set; }
        public int HsrPulseShapeFilter { get; set; }
        public bool IfHighGain { get; set; }
        public enum InputOutputUtility
        {
            GetExtGainValue,
        }
        public double[] InterModFreqList { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqData { get; set; }
        public int IqRequestIFGain { get; set; }
        public bool[] IsCarrRbwDifferent { get; set; }
        public bool[] IsModExceptionApplied { get; set; }
        public bool IsSingleOffsetModException { get; set; }
        public object LowBandSwitchBypass { get; set; }
        public bool ManualMethodStateOn { get; set; }
        public BriroDor.MAC.Orfs.MeasMethod MeasMethodSelection { get; set; }
        public bool MeasModeIsGmsk { get; set; }
        public object MeasTypeSelection { get; set; }
        public double MechAttenuation { get; set; }
        public double MinFreqUsingDirectTime { get; set; }
        public BriroDor.Data.ModAvgTypeLogBts ModAvgMethodLogBts { get; set; }
        public BriroDor.Graph.ModAvgTypeLogMs ModAvgMethodLogMs { get; set; }
        public double[] ModCarrRbw { get; set; }
        public double[] ModCarrRbwListForSingleOffset { get; set; }
        public double[] ModCarrRefPowerFor100kRbwList { get; set; }
        public double[] ModCarrRefPowerFor300kRbwList { get; set; }
        public double[] ModCarrRefPowerList { get; set; }
        public double ModCarrierRbw { get; set; }
        public bool ModCarrierRbwAuto { get; set; }
        public double ModCloseOffsetRbw { get; set; }
        public double ModFar2OffsetRbw { get; set; }
        public double ModFarOffsetRbw { get; set; }
        public BriroDor.MAC.Orfs.TargetOffset[] ModOffsetRbwTarget { get; set; }
        public double ModRefPower { get; set; }
        public bool ModRefPowerAuto { get; set; }
        public double[] ModUpperCarrRbw { get; set; }
        public BriroDor.MAC.Orfs.ModAverage ModulationAverageMethod { get; set; }
        public double[] ModulationOffsetFrequency { get; set; }
        public double[] ModulationOffsetRbw { get; set; }
        public double[] ModulationSection { get; set; }
        public bool MultiCarrierLimitException { get; set; }
        public BriroDor.Types.MultiOffsetFreqencyList MultiOffsetFrequencyList { get; set; }
        public double[] MultiOffsetResults { get; set; }
        public bool NoiseCorrections { get; set; }
        public BriroDor.MAC.Orfs.NonContiguousRegion NonContiguousRegionSelection { get; set; }
        public int NsrPulseShapeFilter { get; set; }
        public int NumModOffsets { get; set; }
        public int NumOfCarriers { get; set; }
        public int NumOfLowerExceptionPoints { get; set; }
        public int NumOfUpperExceptionPoints { get; set; }
        public int NumTransOffsets { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.Orfs.PowRefCarrierType PowerRefCarrierType { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.Types.RadioDevice RadioDevice { get; set; }
        public int RefCarrier { get; set; }
        public int ReferencePowerAverage { get; set; }
        public bool ReferencePowerAverageState { get; set; }
        public double ResolutionBW { get; set; }
        public double RfSyncDelay { get; set; }
        public bool SSyncTsc_selectAccessGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectHb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHbQpskSlotFlag { get; set; }
        public bool SSyncTsc_selectNb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb8PskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbOscDLSlotFlag { get; set; }
        public bool SSyncTsc_selectSyncGmskSlotFlag { get; set; }
        public double SampleRate { get; set; }
        public bool SelectiveSyncForTscSyncFlag { get; set; }
        public double SingleOffsetFrequency { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SingleOffsetModulationTrace { get; set; }
        public double[] SingleOffsetResults { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SingleOffsetSwitchingTrace { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public double SweptSpan { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SweptSpectrumTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SweptSpectrumTrace2 { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SweptSpectrumTrace3 { get; set; }
        public double[] SwitchingOffsetFrequency { get; set; }
        public double[] SwitchingOffsetRbw { get; set; }
        public bool SyncFailed { get; set; }
        public BriroDor.MAC.Orfs.TestLimitExceptionType TestLimitExceptionRuleType { get; set; }
        public object TimeCorrections { get; set; }
        public int TimeSlot { get; set; }
        public bool TimeSlotState { get; set; }
        public double TotalProgressCount { get; set; }
        public double TransCaptureTime { get; set; }
        public double[] TransCarrRbwListForSingleOffset { get; set; }
        public double[] TransCarrRefPowerList { get; set; }
        public double TransRefPower { get; set; }
        public bool TransRefPowerAuto { get; set; }
        public BriroDor.MAC.Orfs.TransRefPowerType TransRefPowerTypeSelection { get; set; }
        public double TriggerLevel { get; set; }
        public int Tsc { get; set; }
        public bool TscStateAutoDet { get; set; }
        public int TscSyncMode { get; set; }
        public object UsePreSelector { get; set; }
        public float[] UserDefinedFilterCoefNsrV { get; set; }
        public BriroDor.MAC.Orfs.ModAverage VbwAvgType { get; set; }
        public bool VbwAvgTypeAuto { get; set; }
        public double VideoBW { get; set; }
        public bool WidebandNoise { get; set; }
        public double WidebandSweptStartFreq { get; set; }
        public BriroDor.Types.GsmBurstType BurstType { get; set; }
    }
}
