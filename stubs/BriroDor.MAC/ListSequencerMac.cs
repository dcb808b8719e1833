// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class ListSequencerMac : BriroDor.Application.MacLseqMeasBase
    {
        public delegate void PostLseqSettingsConflictMessageDelegate(string errMsg, int acqNumber, int stepNumber);
        public class WLAN11AC40MInterface : BriroDor.MAC.Sequencer.ModeInterfaceBase
        {
            public Agilent.Vsa.Measurement.Interop.WLANSemInterface SEM { get; set; }
            public Keysight.Dac.SpectrumInterface Spectrum { get; set; }
            public Keysight.Measurement.TxPowerInterface TxPower { get; set; }
            public BriroDor.MAC.WLANEVMInterface WLANEVM { get; set; }
        }
        public event System.EventHandler AnalysisStepCompleted;
        public event System.EventHandler ClientBufferReady;
        public event System.EventHandler Completed;
        public event System.EventHandler PostSetup;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object observer) { }
        public void Dispose() { }
        public void DoReadyForAcquisition() { }
        // Runs the sequence on the simulated signal: each acquisition, tuned to its frequency, and each of its analysis
        // steps' measurements that the engine makes from the signal: basic transmit power (bit 0x1: the power in the
        // acquisition's IF bandwidth) and basic phase and frequency error (bit 0x2: the carrier's offset from the tuning,
        // an unmodulated carrier's phase error of none); of a W-CDMA acquisition its modulation accuracy and QPSK EVM, of a WLAN
        // one its modulation accuracy, and of a W-CDMA, WLAN, cdma2000, 1xEV-DO or Bluetooth one its occupied bandwidth; a
        // W-CDMA step's ACP, SEM, code domain power, phase discontinuity and loop-back BER, and a WLAN step's SEM
        // (ListSequencerMac.Wcdma.cs); a Bluetooth step's ACP, transmit analysis, in-band emission and spurious
        // (ListSequencerMac.Bluetooth.cs); a cdma2000 or 1xEV-DO step's ACP, SEM, rho and cdma2000 QPSK EVM
        // (ListSequencerMac.Cdma.cs); an LTE FDD or TDD step's occupied bandwidth, ACP, SEM, modulation accuracy and, of
        // TDD, power vs time (ListSequencerMac.Lte.cs). A step's other measurements are not made here.
        public void Execute()
        {
            if (Sequence != null)
            {
                Sequence.SequencePassFail = 0;
                foreach (var acquisition in Sequence.Acquisitions)
                {
                    double span = BasicTxPowerNoneDigitalIFBW > 0 ? BasicTxPowerNoneDigitalIFBW : 10e6, rbw = span / 100;
                    double power = SimulatedInput.BandPowerDbm(SimulatedInput.SpectrumDbm(acquisition.Frequency, span, rbw, 1001), acquisition.Frequency, span, rbw, 1.0, span);
                    bool inBand = System.Math.Abs(SimulatedInput.CarrierHz - acquisition.Frequency) <= span / 2;
                    acquisition.AcquisitionPassFail = 0;
                    foreach (var step in acquisition.Steps)
                    {
                        step.Measurements.Clear();
                        step.AnalysisStepPassFail = 0;
                        if ((step.MeasurementBitmap & 0x1) != 0)
                        {
                            var m = NewMeasurement(step, 0x1, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_Basic);
                            m.Results[(int)BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_Avg] = power;
                            m.Results[(int)BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_Peak] = power;
                            m.Results[(int)BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults.BasicAvgPowerResult] = power;
                            // Its limits, relative to the step's expected power, where they are on.
                            double relative = power - step.ExpectedPower;
                            bool fail = (BasicTxPowerUpperLimitState && relative > BasicTxPowerUpperLimit) || (BasicTxPowerLowerLimitState && relative < BasicTxPowerLowerLimit);
                            if (fail) step.AnalysisStepPassFail = acquisition.AcquisitionPassFail = Sequence.SequencePassFail = BriroDor.MAC.MeasurementResult.Fail;
                        }
                        if ((step.MeasurementBitmap & 0x2) != 0)
                        {
                            var m = NewMeasurement(step, 0x2, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_BasicPhaseFreqErr);
                            double error = inBand ? SimulatedInput.CarrierHz - acquisition.Frequency : 0;
                            m.Results[(int)Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults.SequencerResult_FreqErrorAverage] = error;
                            m.Results[(int)Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults.SequencerResult_FreqErrorTransmit] = error;
                            m.Results[(int)Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults.BasicAvgFrequencyErrorResult] = error;
                            if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
                        }
                        // W-CDMA modulation accuracy (bit 0x1000 of a W-CDMA acquisition's step), a demodulating measurement of the
                        // leased W-CDMA mode: what an ideal W-CDMA signal at the simulated carrier gives, in its 3.84 MHz channel (rho
                        // and EVM from its signal to noise, its frequency error against the tuning), under the mode's results.
                        if (acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WCDMA && (step.MeasurementBitmap & 0x1000) != 0)
                        {
                            var m = NewMeasurement(step, 0x1000, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy);
                            m.ModeName = "WCDMA Mode";
                            double mer = IdealModulation.MerDb(acquisition.Frequency, 3.84e6);
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_Rho] = 1 / (1 + System.Math.Pow(10, -mer / 10));
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_PeakCodeDomainErrorDb] = IdealModulation.NoOffsetDb;
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_WcdmaRms] = IdealModulation.EvmPercent(mer);
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_WcdmaPeak] = IdealModulation.EvmPercent(mer);
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_FreqError] = inBand ? IdealModulation.FrequencyErrorHz(acquisition.Frequency) : 0;
                            m.Results[(int)ListSequencerWcdmaModAccResults.SequencerResult_IqOriginOffset] = IdealModulation.NoOffsetDb;
                            if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
                        }
                        // Its QPSK EVM (bit 0x2000), as an ideal QPSK signal at the simulated carrier gives it: the EVM of its signal
                        // to noise in the channel, no I/Q origin offset.
                        if (acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WCDMA && (step.MeasurementBitmap & 0x2000) != 0)
                        {
                            var m = NewMeasurement(step, 0x2000, BriroDor.Types.ListSequencerMeasBitMap.SequencerMeas_QPSK_EVM);
                            double evm = IdealModulation.EvmPercent(IdealModulation.MerDb(acquisition.Frequency, 3.84e6));
                            foreach (var result in new[] { ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithDelay,
                                ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithDelay,
                                ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithoutDelay, ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithDelay })
                                m.Results[(int)result] = evm;
                            m.Results[(int)ListSequencerQpskEvmResults.SequencerResult_IqOriginOffset] = IdealModulation.NoOffsetDb;
                            if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
                        }
                        // The modulation accuracy of a WLAN step (bit 0x1000): what an ideal OFDM signal at the simulated carrier gives
                        // in its 20 MHz channel (the EVM of its signal to noise, in all, data and pilot carriers; its frequency error
                        // against the tuning; no DC offset), under the WLAN mode's results.
                        if (acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WLAN20 && (step.MeasurementBitmap & 0x1000) != 0)
                        {
                            var m = NewMeasurement(step, 0x1000, BriroDor.Types.ListSequencerMeasBitMap.WLAN_MOD_ACC);
                            m.ModeName = "WLAN Mode";
                            double evm = IdealModulation.EvmPercent(IdealModulation.MerDb(acquisition.Frequency, 20e6));
                            foreach (var result in new[] { ListSequencerWLANEVMResults.Evm, ListSequencerWLANEVMResults.Evm_Pk, ListSequencerWLANEVMResults.EvmDataCarriers,
                                ListSequencerWLANEVMResults.EvmDataCarriers_Pk, ListSequencerWLANEVMResults.EvmPilotCarriers, ListSequencerWLANEVMResults.EvmPilotCarriers_Pk })
                                m.Results[(int)result] = evm;
                            m.Results[(int)ListSequencerWLANEVMResults.FreqError] = inBand ? IdealModulation.FrequencyErrorHz(acquisition.Frequency) : 0;
                            m.Results[(int)ListSequencerWLANEVMResults.DCOffset_dB] = IdealModulation.NoOffsetDb;
                            if (!inBand) m.MeasurementIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
                        }
                        MakeBluetoothAcp(acquisition, step);
                        MakeBluetoothEvm(acquisition, step);
                        MakeBluetoothIbem(acquisition, step);
                        MakeBluetoothIbsp(acquisition, step);
                        // The occupied bandwidth of a W-CDMA, WLAN, cdma2000, 1xEV-DO or Bluetooth step (bit 0x800), over its leased OBW's span, resolution
                        // bandwidth and power percentage: the acquisition's spectrum's total power, the band that holds that
                        // percentage of it (equal shares outside on each side) and that band's centre.
                        var obw = acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WCDMA ? Wcdma.Obw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.WLAN20 ? Wlan.Obw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.EvDO ? Evdo.Obw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.CDMA2K ? Cdma2k.Obw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.BLUETOOTH ? Bluetooth.BtObw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_FDD ? LteFdd.Obw
                            : acquisition.RadioStandard == BriroDor.Types.ListSequencerRadioStandard.LTE_TDD ? LteTdd.Obw : null;
                        if (obw != null && (step.MeasurementBitmap & 0x800) != 0)
                        {
                            var m = NewMeasurement(step, 0x800, BriroDor.Types.ListSequencerMeasBitMap.OBW);
                            double obwSpan = obw.ObwSpan > 0 ? obw.ObwSpan : 10e6, obwRbw = obw.ObwResolutionBW > 0 ? obw.ObwResolutionBW : obwSpan / 100, bin = obwSpan / 1000;
                            double[] trace = SimulatedInput.SpectrumDbm(acquisition.Frequency, obwSpan, obwRbw, 1001), cumulative = new double[trace.Length];
                            double sum = 0;
                            for (int i = 0; i < trace.Length; i++) cumulative[i] = sum += System.Math.Pow(10, trace[i] / 10) * bin / (obwRbw * (obw.ObwNoiseBwRatio > 0 ? obw.ObwNoiseBwRatio : 1));
                            double outside = sum * (1 - (obw.ObwOBWPercentagePwr > 0 ? obw.ObwOBWPercentagePwr : 99) / 100) / 2;
                            double lower = Obw.Crossing(cumulative, outside), upper = Obw.Crossing(cumulative, sum - outside);
                            m.Results[(int)Keysight.SA.Hooks.ListSequencerObwResults.TotalAvgPower] = 10 * System.Math.Log10(sum);
                            m.Results[(int)Keysight.SA.Hooks.ListSequencerObwResults.Obw] = bin * (upper - lower);
                            m.Results[(int)Keysight.SA.Hooks.ListSequencerObwResults.Frequency] = acquisition.Frequency - obwSpan / 2 + bin * (lower + upper) / 2;
                            m.Results[(int)Keysight.SA.Hooks.ListSequencerObwResults.ObwOccupiedBw] = bin * (upper - lower);
                            m.Results[(int)Keysight.SA.Hooks.ListSequencerObwResults.ObwTransmitFreqError] = bin * (lower + upper) / 2 - obwSpan / 2;
                        }
                        WcdmaAcp(acquisition, step);
                        StepSem(acquisition, step);
                        WcdmaCdp(acquisition, step);
                        WcdmaPhaseDiscon(acquisition, step);
                        WcdmaLoopbackBer(acquisition, step);
                        CdmaStep(acquisition, step);
                        LteSteps(acquisition, step);
                        step.AnalysisStepIntegrity = BriroDor.MAC.IntegrityResult.Complete;
                        step.ActualAverageCount = System.Math.Max(1, acquisition.AverageCount);
                        AnalysisStepCompleted?.Invoke(this, new BriroDor.Application.AnalysisStepCompletedEventArgs { AcquisitionNumber = acquisition.AcquisitionNumber, AnalysisStepNumber = step.AnalysisStepNumber });
                    }
                    acquisition.AcquisitionIntegrity = BriroDor.MAC.IntegrityResult.Complete;
                    acquisition.ResultAvailable = true;
                }
                Sequence.SequenceIntegrity = BriroDor.MAC.IntegrityResult.Complete;
            }
            Completed?.Invoke(this, System.EventArgs.Empty);
        }

        static BriroDor.MAC.MeasurementDescriptorBase NewMeasurement(BriroDor.MAC.Sequencer.AnalysisStepDescriptor step, int bit, BriroDor.Types.ListSequencerMeasBitMap type)
        {
            var m = new BriroDor.MAC.MeasurementDescriptorBase { AnalysisStep = step, MeasurementName = type.ToString(), NumericMeasurementType = type, MeasurementIntegrity = BriroDor.MAC.IntegrityResult.Valid };
            step.Measurements[bit] = m;
            return m;
        }
        public void InitResume() { }
        public void Initialize(object p0) { }
        public void Setup() { }
        public bool AbortOnError { get; set; }
        public bool AbortOnLimitFail { get; set; }
        public int AccelerateLevel { get; set; }
        public BriroDor.Types.ListSequencerAutoRfLevelRules AutoSetRfLevelRules { get; set; }
        public bool AutoSetRfLevels { get; set; }
        public double BasicDiscretePAvTCommonFilterAlpha { get; set; }
        public double BasicDiscretePAvTCommonFilterBW { get; set; }
        public BriroDor.Types.ListSequencerBandwidthFilterType BasicDiscretePAvTCommonFilterType { get; set; }
        public BriroDor.Vsa.ListSequencerDiscretePAvTFilterType BasicDiscretePAvTFilterType { get; set; }
        public double[] BasicDiscretePAvTIntervalCenterTime { get; set; }
        public double[] BasicDiscretePAvTIntervalWidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ListSequencerBasicDiscretePAvTMeasType BasicDiscretePAvTMeasType { get; set; }
        public int BasicDiscretePAvTStepCount { get; set; }
        public double BasicEvmAlpha { get; set; }
        public int BasicEvmCodeWordLength { get; set; }
        public bool BasicEvmCompensateIQOffset { get; set; }
        public double BasicEvmDigitalIFBW { get; set; }
        public BriroDor.Types.ListSequencerBasicEvmModulationFormat BasicEvmFlexModulationFormat { get; set; }
        public double BasicEvmLimitFreqError { get; set; }
        public double BasicEvmLimitRmsEvm { get; set; }
        public double BasicEvmLimitSymbolClockError { get; set; }
        public int BasicEvmMeasInterval { get; set; }
        public BriroDor.MacUtilities.ListSequencerBasicEvmRefFilter BasicEvmRefFilter { get; set; }
        public double BasicEvmSymbolRate { get; set; }
        public int BasicEvmSyncMode { get; set; }
        public double BasicFreqErrorLimit { get; set; }
        public bool BasicFreqErrorLimitState { get; set; }
        public double BasicIQDataDigitalIFBW { get; set; }
        public BriroDor.Types.ListSequencerBasicIQDataMeasType BasicIQDataMeasType { get; set; }
        public double BasicIQDataRFInputImpedance { get; set; }
        public double BasicPhaseFreqErrorDigitalIFBW { get; set; }
        public double BasicTxPowerCdma2000DigitalIFBW { get; set; }
        public double BasicTxPowerCdma2000FilterAlpha { get; set; }
        public double BasicTxPowerCdma2000FilterBW { get; set; }
        public BriroDor.Types.ListSequencerBandwidthFilterType BasicTxPowerCdma2000FilterType { get; set; }
        public double BasicTxPowerGsmEdgeDigitalIFBW { get; set; }
        public double BasicTxPowerGsmEdgeFilterAlpha { get; set; }
        public double BasicTxPowerGsmEdgeFilterBW { get; set; }
        public BriroDor.Types.ListSequencerBandwidthFilterType BasicTxPowerGsmEdgeFilterType { get; set; }
        public double BasicTxPowerLowerLimit { get; set; }
        public bool BasicTxPowerLowerLimitState { get; set; }
        public double BasicTxPowerNoneDigitalIFBW { get; set; }
        public double BasicTxPowerNoneFilterAlpha { get; set; }
        public double BasicTxPowerNoneFilterBW { get; set; }
        public BriroDor.Types.ListSequencerBandwidthFilterType BasicTxPowerNoneFilterType { get; set; }
        public double BasicTxPowerOnexEvdoDigitalIFBW { get; set; }
        public double BasicTxPowerOnexEvdoFilterAlpha { get; set; }
        public double BasicTxPowerOnexEvdoFilterBW { get; set; }
        public BriroDor.Types.ListSequencerBandwidthFilterType BasicTxPowerOnexEvdoFilterType { get; set; }
        public double BasicTxPowerTdscdmaDigitalIFBW { get; set; }
        public double BasicTxPowerTdscdmaFilterAlpha { get; set; }
        public double BasicTxPowerTdscdmaFilterBW { get; set; }
        public bool BasicTxPowerTdscdmaRRCFilterState { get; set; }
        public double BasicTxPowerUpperLimit { get; set; }
        public bool BasicTxPowerUpperLimitState { get; set; }
        public double BasicTxPowerWcdmaHspaDigitalIFBW { get; set; }
        public double BasicTxPowerWcdmaHspaFilterAlpha { get; set; }
        public double BasicTxPowerWcdmaHspaFilterBW { get; set; }
        public bool BasicTxPowerWcdmaHspaRRCFilterState { get; set; }
        public BriroDor.MAC.Sequencer.BluetoothInterface Bluetooth { get; set; } = new BriroDor.MAC.Sequencer.BluetoothInterface();
        public BriroDor.Types.Cdma2kInterface Cdma2k { get; set; } = new BriroDor.Types.Cdma2kInterface();
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DiagLogBebopParameters { get; set; }
        public bool Enabled { get; set; }
        public BriroDor.Types.EvdoInterface Evdo { get; set; } = new BriroDor.Types.EvdoInterface();
        public double Ext1TrigLevel { get; set; }
        public BriroDor.Types.Slope Ext1TrigSlope { get; set; }
        public double Ext2TrigLevel { get; set; }
        public BriroDor.Types.Slope Ext2TrigSlope { get; set; }
        public BriroDor.Hooks.GsmEdgeInterface GsmEdge { get; set; } = new BriroDor.Hooks.GsmEdgeInterface();
        public bool GsmIgnorErrorInAverage { get; set; }
        public BriroDor.Types.YesNo IncludeSource { get; set; }
        public bool InitPreparingState { get; set; }
        public bool InitSuccessfully { get; set; }
        public Keysight.Ccl.Api.UI.ListSequencerIFGain ListSeqIFGain { get; set; }
        public object ListSequencerLOMode { get; set; }
        public double ListSequencerMechAtten { get; set; }
        public bool ListSequencerUsePreselector { get; set; }
        public Keysight.Ccl.Api.UI.LteFddInterface LteFdd { get; set; } = new Keysight.Ccl.Api.UI.LteFddInterface();
        public Keysight.Ccl.Api.UI.LteTddInterface LteTdd { get; set; } = new Keysight.Ccl.Api.UI.LteTddInterface();
        public BriroDor.MAC.Sequencer.ListSequencerParmMode MPAdapterInputMode { get; set; }
        public double MaxMixerLevel { get; set; }
        public double MechAttenuation { get; set; }
        public double MinSnrMargin { get; set; }
        public bool OverlapAcqState { get; set; }
        public bool OverlappedSpectrumState { get; set; }
        public double PeakPowerMargin { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.ListSequencerMac.PostLseqSettingsConflictMessageDelegate PostLseqSettingsConflictMessage { get; set; }
        public BriroDor.Types.Slope RFBurstTrigSlope { get; set; }
        public bool ReAdjustIFBWState { get; set; }
        public BriroDor.Types.ListSequencerResultType ResultType { get; set; }
        public BriroDor.MAC.Sem.FilterType SemChanFilterType { get; set; }
        public double SemChanIntegBw { get; set; }
        public double SemChanNoiseBwRatio { get; set; }
        public int SemChanPeakRef { get; set; }
        public int SemChanPsdRef { get; set; }
        public int SemChanPwrRef { get; set; }
        public bool SemChanPwrRefState { get; set; }
        public double SemChanResBw { get; set; }
        public double SemChanSpan { get; set; }
        public double SemChanSweepTime { get; set; }
        public double SemChanVideoBw { get; set; }
        public BriroDor.MAC.Sem.RefType SemMeasType { get; set; }
        public double[] SemOffsetMinMargin { get; set; }
        public double[] SemOffsetMinMarginFrequency { get; set; }
        public double[] SemOffsetMinMarginLevel { get; set; }
        // The basic PSD's offsets, A to F.
        public BriroDor.MAC.Sem.OffsetParameters[] SemOffsetParametersTable { get; set; } = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, 6), i => new BriroDor.MAC.Sem.OffsetParameters()));
        public BriroDor.GpsaTypes.ListSequencerSpectrumFftMethod SepctrumMeasFftMethodAcp { get; set; }
        public BriroDor.GpsaTypes.ListSequencerSpectrumFftMethod SepctrumMeasFftMethodObw { get; set; }
        public BriroDor.GpsaTypes.ListSequencerSpectrumFftMethod SepctrumMeasFftMethodSem { get; set; }
        public BriroDor.Types.ListSequencerOperationMode SeqAnalyzerOpMode { get; set; }
        public BriroDor.MAC.Sequencer.SequenceDescriptor Sequence { get; set; }
        public BriroDor.MAC.Sequencer.ListSequencerParmMode SequencerInputMode { get; set; }
        public bool SetupAllParameters { get; set; }
        public string SimulationFilePath { get; set; }
        public BriroDor.Types.ListSequencerSimulationFileType SimulationFileType { get; set; }
        public Keysight.SA.Data.ListSequencerSimulationState SimulationState { get; set; }
        public int SlowIQAcqNumber { get; set; }
        public string SlowIQStoringPath { get; set; }
        public bool SpectrumTimeStampState { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.UtilsCommon.TdscdmaInterface Tdscdma { get; set; } = new BriroDor.UtilsCommon.TdscdmaInterface();
        public bool TrigHoldoffState { get; set; }
        public double TrigHoldoffTime { get; set; }
        public BriroDor.Types.ListSequencerTrigHoldoffType TrigHoldoffType { get; set; }
        public double TriggerTimeout { get; set; }
        public bool TriggerTimeoutState { get; set; }
        public BriroDor.MAC.IVariables Variables { get; set; } = new BriroDor.MAC.MacVariables();
        public BriroDor.Types.Slope VideoTrigSlope { get; set; }
        public BriroDor.Application.WcdmaInterface Wcdma { get; set; } = new BriroDor.Application.WcdmaInterface();
        public BriroDor.Types.WlanInterface Wlan { get; set; } = new BriroDor.Types.WlanInterface();
    }
}
