// Stand-in for the host platform's services: SoftpanelResources (BriroDor.Application.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog
{
    public class SoftpanelResources
    {
        public static string Accuracy => nameof(Accuracy);
        public static string AcqPerTrigger => nameof(AcqPerTrigger);
        public static string AudioDcPath => nameof(AudioDcPath);
        public static string AudioDistortion => nameof(AudioDistortion);
        public static string AudioFrequency => nameof(AudioFrequency);
        public static string AudioInputRanging => nameof(AudioInputRanging);
        public static string AudioLevel => nameof(AudioLevel);
        public static string AudioRange => nameof(AudioRange);
        public static string AudioSinad => nameof(AudioSinad);
        public static string AutoNotAvailableWhenNoUsbPreamp => nameof(AutoNotAvailableWhenNoUsbPreamp);
        public static string AutoScaling => nameof(AutoScaling);
        public static string AvailableForFormatWithMultiMagLevel => nameof(AvailableForFormatWithMultiMagLevel);
        public static string AverageNumber => nameof(AverageNumber);
        public static string BandpassFilter => nameof(BandpassFilter);
        public static string CFStep => nameof(CFStep);
        public static string CalFactor1 => nameof(CalFactor1);
        public static string CalFactor2 => nameof(CalFactor2);
        public static string CalFactor3 => nameof(CalFactor3);
        public static string CalibrationDate => nameof(CalibrationDate);
        public static string CenterFreq => nameof(CenterFreq);
        public static string DSBNotAvailableWhenDutIsUpc => nameof(DSBNotAvailableWhenDutIsUpc);
        public static string DbmPerHz => nameof(DbmPerHz);
        public static string DbmPerMHz => nameof(DbmPerMHz);
        public static string DeEmphasis => nameof(DeEmphasis);
        public static string Density => nameof(Density);
        public static string DigitalIFBw => nameof(DigitalIFBw);
        public static string DisplayMode => nameof(DisplayMode);
        public static string DisplayUnit => nameof(DisplayUnit);
        public static string EqualizerNotAvailForCurrentFormat => nameof(EqualizerNotAvailForCurrentFormat);
        public static string EqualizerNotAvailForZWave => nameof(EqualizerNotAvailForZWave);
        public static string EqualizerNotAvailWhileModFormatIs => nameof(EqualizerNotAvailWhileModFormatIs);
        public static string FilterAlpha => nameof(FilterAlpha);
        public static string FilterType => nameof(FilterType);
        public static string Flattop => nameof(Flattop);
        public static string Freq => nameof(Freq);
        public static string Frequency => nameof(Frequency);
        public static string Gaussian => nameof(Gaussian);
        public static string HighpassFilter => nameof(HighpassFilter);
        public static string IFBW => nameof(IFBW);
        public static string IFGainOffset => nameof(IFGainOffset);
        public static string IFNotAvailableWhenLOIsSwept => nameof(IFNotAvailableWhenLOIsSwept);
        public static string IfGain => nameof(IfGain);
        public static string InfoBw => nameof(InfoBw);
        public static string IntegBw => nameof(IntegBw);
        public static string LONotAvailableWhenLOIsFixed => nameof(LONotAvailableWhenLOIsFixed);
        public static string LowpassFilter => nameof(LowpassFilter);
        public static string LteMsgAutoCopiedToManual => nameof(LteMsgAutoCopiedToManual);
        public static string LteMsgAutoCopyToManualFail => nameof(LteMsgAutoCopyToManualFail);
        public static string LteMsgNoEqChanFreqRespTrace => nameof(LteMsgNoEqChanFreqRespTrace);
        public static string LteMsgNoManualMcSpan => nameof(LteMsgNoManualMcSpan);
        public static string MaskHue => nameof(MaskHue);
        public static string MaskOpacity => nameof(MaskOpacity);
        public static string MaxRange => nameof(MaxRange);
        public static string MeasurementMode => nameof(MeasurementMode);
        public static string Method => nameof(Method);
        public static string MethodNotAvailableInSteppedSA => nameof(MethodNotAvailableInSteppedSA);
        public static string MinRange => nameof(MinRange);
        public static string OffsetFreq => nameof(OffsetFreq);
        public static string PeakSearch => nameof(PeakSearch);
        public static string Points => nameof(Points);
        public static string PowerSensor => nameof(PowerSensor);
        public static string PreselAdjust => nameof(PreselAdjust);
        public static string PvtPowergram => nameof(PvtPowergram);
        public static string RFBW => nameof(RFBW);
        public static string Range => nameof(Range);
        public static string Range2SwitchingLevel => nameof(Range2SwitchingLevel);
        public static string Range3SwitchingLevel => nameof(Range3SwitchingLevel);
        public static string RangeHold => nameof(RangeHold);
        public static string RangeSwitching => nameof(RangeSwitching);
        public static string RatioMode => nameof(RatioMode);
        public static string RefLevel => nameof(RefLevel);
        public static string RefValue => nameof(RefValue);
        public static string ReferencePosition => nameof(ReferencePosition);
        public static string ResBw => nameof(ResBw);
        public static string SampleRate => nameof(SampleRate);
        public static string ScalePerDiv => nameof(ScalePerDiv);
        public static string Span => nameof(Span);
        public static string SpanPvT => nameof(SpanPvT);
        public static string SweepTime => nameof(SweepTime);
        public static string SweptOnlyAvailableWhenDutLOIsFixed => nameof(SweptOnlyAvailableWhenDutLOIsFixed);
        public static string SysDowconvDSBAvailableWhenDutIsAmpl => nameof(SysDowconvDSBAvailableWhenDutIsAmpl);
        public static string Time => nameof(Time);
        public static string TimeQualCriteria => nameof(TimeQualCriteria);
        public static string TotalAcqTime => nameof(TotalAcqTime);
        public static string TotalCarPwr => nameof(TotalCarPwr);
        public static string TotalPSD => nameof(TotalPSD);
        public static string TrackRange => nameof(TrackRange);
        public static string TxpMaxHoldMessage => nameof(TxpMaxHoldMessage);
        public static string TxpMinHoldMessage => nameof(TxpMinHoldMessage);
        public static string UnavailableUnlessTraceToMemClicked => nameof(UnavailableUnlessTraceToMemClicked);
        public static string VideoBw => nameof(VideoBw);
        public static string XScale => nameof(XScale);
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public class Methods
        {
            public static string Amptd() => nameof(Amptd);
            public static string Avg() => nameof(Avg);
            public static string BpskFormatAvailWhileZigBee() => nameof(BpskFormatAvailWhileZigBee);
            public static string ChFreqRespNotAvailForZWave() => nameof(ChFreqRespNotAvailForZWave);
            public static string EAvg() => nameof(EAvg);
            public static string EdgeAvailWhileEdge() => nameof(EdgeAvailWhileEdge);
            public static string EqImpulseRespNotAvailForZWave() => nameof(EqImpulseRespNotAvailForZWave);
            public static string FastAvailWhileWcdmaOrC2K() => nameof(FastAvailWhileWcdmaOrC2K);
            public static string Fsk2FormatAvailWhileZWave() => nameof(Fsk2FormatAvailWhileZWave);
            public static string LL() => nameof(LL);
            public static string Neg() => nameof(Neg);
            public static string Off() => nameof(Off);
            public static string OffsetQpskFormatAvailWhileZigBee() => nameof(OffsetQpskFormatAvailWhileZigBee);
            public static string Peak() => nameof(Peak);
            public static string QpdCaps() => nameof(QpdCaps);
            public static string RAvg() => nameof(RAvg);
            public static string Rc3AvailWhileCpm() => nameof(Rc3AvailWhileCpm);
            public static string Rc4AvailWhileCpm() => nameof(Rc4AvailWhileCpm);
            public static string Rec1AvailWhileCpm() => nameof(Rec1AvailWhileCpm);
            public static string Samp() => nameof(Samp);
            public static string SoqpskTgAvailWhileShapedOqpsk() => nameof(SoqpskTgAvailWhileShapedOqpsk);
            public static string RefValue() => nameof(RefValue);
        }
    }
}
