// Stand-in for the host platform's services: Names (BriroDor), the data dictionary's key strings, with the nested types under that name.
// A key that the project's own factories create under another spelling is given as they spell it.
namespace BriroDor
{
    public static partial class Names
    {
        public const string AcpBarGraph = nameof(AcpBarGraph);
        public const string AcpFilterBandwidth = nameof(AcpFilterBandwidth);
        public const string AcpLimitTest = nameof(AcpLimitTest);
        public const string AcpLimitTestResult = nameof(AcpLimitTestResult);
        public const string AcpMeasurementMethod = nameof(AcpMeasurementMethod);
        public const string AcpMeasurementType = nameof(AcpMeasurementType);
        public const string AcpNoisePowerAcquisitionNeeded = nameof(AcpNoisePowerAcquisitionNeeded);
        public const string AcpNumberOfCarriers = nameof(AcpNumberOfCarriers);
        public const string AcpOffsetType = nameof(AcpOffsetType);
        public const string AcpReferenceCarrierArray = nameof(AcpReferenceCarrierArray);
        public const string AcpReferenceCarrierFrequencyArray = nameof(AcpReferenceCarrierFrequencyArray);
        public const string AcpReferenceCarrierFrequencyStateArray = nameof(AcpReferenceCarrierFrequencyStateArray);
        public const string AcpReferenceCarrierModeArray = nameof(AcpReferenceCarrierModeArray);
        public const string AcpStoredBarGraphState = nameof(AcpStoredBarGraphState);
        public const string AcpTraceTypeArray = nameof(AcpTraceTypeArray);
        public const string AcpVbwRbwRatio = nameof(AcpVbwRbwRatio);
        public const string AcpVbwRbwRatioAuto = nameof(AcpVbwRbwRatioAuto);
        public const string AllOffAction = nameof(AllOffAction);
        public const string AutoCalcElecAttenValue = nameof(AutoCalcElecAttenValue);
        public const string AutoCalcMechAttenValue = nameof(AutoCalcMechAttenValue);
        public const string AutoPreamp = nameof(AutoPreamp);
        public const string AutoRange = nameof(AutoRange);
        public const string AutoRangeAttenProtection = nameof(AutoRangeAttenProtection);
        public const string BargraphDetector = nameof(BargraphDetector);
        public const string BargraphDetectorMapping = nameof(BargraphDetectorMapping);
        public const string BargraphLimitAmplitude = nameof(BargraphLimitAmplitude);
        public const string BargraphLimitDisplay = nameof(BargraphLimitDisplay);
        public const string BargraphState = nameof(BargraphState);
        public const string BargraphUpdate = nameof(BargraphUpdate);
        public const string BluetoothPacketType = nameof(BluetoothPacketType);
        public const string CenterFrequency = "Center Frequency";
        public const string CenterFrequencyStep = "Center Frequency Step";
        public const string CenterFrequencyStepState = "Center Frequency Step State";
        public const string CurrDetectorBarPower = nameof(CurrDetectorBarPower);
        public const string CurrDetectorPower = nameof(CurrDetectorPower);
        public const string DetectedPeakPowerLevelRFBurstRel = nameof(DetectedPeakPowerLevelRFBurstRel);
        public const string Detector = nameof(Detector);
        public const string DetectorAuto = nameof(DetectorAuto);
        public const string DigitalDemodPresetTo = nameof(DigitalDemodPresetTo);
        public const string EmcStandard = nameof(EmcStandard);
        public const string EmcStandardMonitor = nameof(EmcStandardMonitor);
        public const string EmcStandardPresetTo = nameof(EmcStandardPresetTo);
        public const string EventPresetted = nameof(EventPresetted);
        public const string FrontendGain = "FrontEnd Gain";
        public const string FrontendGainMode = "FrontEnd Gain Mode";
        public const string GateDelay = nameof(GateDelay);
        public const string GateDelayCompensation = nameof(GateDelayCompensation);
        public const string GateFrameSyncHoldoff = nameof(GateFrameSyncHoldoff);
        public const string GateFrameSyncHoldoffState = nameof(GateFrameSyncHoldoffState);
        public const string GateLength = nameof(GateLength);
        public const string GateSource = nameof(GateSource);
        public const string GateViewSweepTime = nameof(GateViewSweepTime);
        public const string IdnModel = nameof(IdnModel);
        public const string InputCoupling = "Input Coupling";
        public const string InternalPreamp = nameof(InternalPreamp);
        public const string InternalPreampBand = nameof(InternalPreampBand);
        public const string Is97d98dBandClass = nameof(Is97d98dBandClass);
        public const string LegacyDetector = nameof(LegacyDetector);
        public const string LimitDisplay = nameof(LimitDisplay);
        public const string LimitUpper = nameof(LimitUpper);
        public const string MAMActive = nameof(MAMActive);
        public const string MAMCenterPresel = nameof(MAMCenterPresel);
        public const string MAMDetector = nameof(MAMDetector);
        public const string MAMFrequency = nameof(MAMFrequency);
        public const string MarkerAbsX = nameof(MarkerAbsX);
        public const string MarkerTraceEnum = nameof(MarkerTraceEnum);
        public const string MarkerXPosition = nameof(MarkerXPosition);
        public const string MarkerYValue = nameof(MarkerYValue);
        public const string MaxDetectorBarPower = nameof(MaxDetectorBarPower);
        public const string MaxDetectorPower = nameof(MaxDetectorPower);
        public const string MaxDetectorPowerFreq = nameof(MaxDetectorPowerFreq);
        public const string MeasTime = nameof(MeasTime);
        public const string MechanicalAtten = "Mechanical Atten";
        public const string MechanicalAttenAuto = "Mechanical Atten Auto";
        public const string MechanicalAttenStepEnum = nameof(MechanicalAttenStepEnum);
        public const string MechanicalAttenStepSize = "Mechanical Atten Step Size";
        public const string MinSearchAction = nameof(MinSearchAction);
        public const string NFSysLOFreqMode = nameof(NFSysLOFreqMode);
        public const string NextPeakAction = nameof(NextPeakAction);
        public const string NextPeakLeftAction = nameof(NextPeakLeftAction);
        public const string NextPeakRightAction = nameof(NextPeakRightAction);
        public const string NoiseFigureIFFixedFreqMultiStage = nameof(NoiseFigureIFFixedFreqMultiStage);
        public const string NoiseFigureLOFixedFreqFake = nameof(NoiseFigureLOFixedFreqFake);
        public const string NoiseFigureLOFixedFreqMultiStage = nameof(NoiseFigureLOFixedFreqMultiStage);
        public const string PeakSearchAction = nameof(PeakSearchAction);
        public const string PeakToMeanRatioForStandard = "Peak To Mean Ratio For Standard";
        public const string PeakToPeakAction = nameof(PeakToPeakAction);
        public const string PeriodicTimerPeriod = "Periodic Timer Period";
        public const string PeriodicTimerSyncSource = "Periodic Timer Sync Source";
        public const string PhaseNoiseOpt = "Phase Noise Opt";
        public const string PlatformDatabase = nameof(PlatformDatabase);
        public const string PreselectorAdjust = nameof(PreselectorAdjust);
        public const string PreselectorCenter = nameof(PreselectorCenter);
        public const string PsdUnit = "PSD Unit";
        public const string RFInputPort = nameof(RFInputPort);
        public const string RadioDevice = nameof(RadioDevice);
        public const string RadioDeviceIndex = nameof(RadioDeviceIndex);
        public const string RadioStandard = nameof(RadioStandard);
        public const string RbwCispr3dbTable = nameof(RbwCispr3dbTable);
        public const string RbwCisprPeak3dbTable = nameof(RbwCisprPeak3dbTable);
        public const string RbwCisprRmsAvg3dbTable = nameof(RbwCisprRmsAvg3dbTable);
        public const string RbwCisprTable = nameof(RbwCisprTable);
        public const string RbwImpulseTable = nameof(RbwImpulseTable);
        public const string RbwMil3dbTable = nameof(RbwMil3dbTable);
        public const string RbwMilTable = nameof(RbwMilTable);
        public const string RbwMode = nameof(RbwMode);
        public const string RbwNoiseTable = nameof(RbwNoiseTable);
        public const string RbwSetTenPercent = nameof(RbwSetTenPercent);
        public const string RbwSixdBTable = nameof(RbwSixdBTable);
        public const string ResetMaxHoldOnFreqChange = nameof(ResetMaxHoldOnFreqChange);
        public const string ResultTraceArray = nameof(ResultTraceArray);
        public const string RfSignalInput = "RF Signal Input";
        public const string SelectedSignal = nameof(SelectedSignal);
        public const string SignalListFrequency = nameof(SignalListFrequency);
        public const string SweepPoints = nameof(SweepPoints);
        public const string TriggerSource = nameof(TriggerSource);
        public const string UseLimitLine = nameof(UseLimitLine);
        public const string UseMechAttenAuto = nameof(UseMechAttenAuto);
        public const string VideoBandwidth = "Video Bandwidth";
        public const string YScalePerDiv = nameof(YScalePerDiv);
        public const string ZeroSpanSyncTrace = nameof(ZeroSpanSyncTrace);
        public const string ZeroSpanTrace = nameof(ZeroSpanTrace);
        public const string _IsAutoAttenEnabled = nameof(_IsAutoAttenEnabled);

        public static class InstConfigurationKeys { }
        public static class ResourceLoaderString { }
        public static class SoftPanelDataVariants { }
        public static class SourceSettingsDataVariants { }
    }
}
