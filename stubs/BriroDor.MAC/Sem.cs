// Stand-in for the host platform's measurement engines and signal processing: the Sem engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class Sem : MacSweptMeasBase
    {
        // The FFT chunk: 10 MHz wide, narrowed above 3.6 GHz to the preselector's passband, about 0.1% of the frequency.
        public static double CalcAutoFftWidth(double frequency, System.Collections.Hashtable platformDatabase, bool usePreselector)
        {
            return usePreselector && frequency > 3.6e9 ? System.Math.Min(10e6, frequency * 1e-3) : 10e6;
        }
        public enum FailMask
        {
            Relative,
            Absolute,
            None,
            Both,
            Abs_or_Rel,
            Abs,
            BackwardMask,
            AbsAndRel,
            Domain,
            Rel,
            AbsOrRel,
            Normal,
            PassOnly,
            RelAbs,
            AbsoluteLimit,
            AlwaysPass,
            AbsSysFloor,
            FailAll,
            FailRelative,
            NoFail,
            IgnoreTest,
            RelMask,
        }
        public enum FilterType
        {
            Gaussian,
            Flattop,
            Gauss,
        }
        public enum LimitState
        {
            Custom,
            Man,
            Std,
            ESCH3,
            IEEE,
            AUTO,
            MANual,
        }
        public class OffsetParameter
        {
            public BriroDor.Types.AcquisitionTech AcqTech { get; set; }
            public object AverageType { get; set; }
            public int CalcTraceLength { get; set; }
            public BriroDor.MAC.Sem.FailMask FailMask { get; set; }
            public bool IsInner { get; set; }
            public bool IsNeg { get; set; }
            public double LimitAbsStart { get; set; }
            public double LimitAbsStop { get; set; }
            public double LimitRelStart { get; set; }
            public double LimitRelStop { get; set; }
            public global::BriroDor.MAC.PhysicsEnums.LOMode LoMode { get; set; }
            public int MeasBW { get; set; }
            public double NoiseBWRatio { get; set; }
            public BriroDor.MAC.Sem.FilterType RbwFilterType { get; set; }
            public int RefCarrierIndex { get; set; }
            public double RelAtten { get; set; }
            public double ResBW { get; set; }
            public int ResultOffsetIndex { get; set; }
            public double StartFreq { get; set; }
            public double StartFreqMultiRbw { get; set; }
            public double StopFreq { get; set; }
            public double StopFreqMultiRbw { get; set; }
            public double SweepTime { get; set; }
            public bool SweepTimeState { get; set; }
            public double VideoBW { get; set; }
            public OffsetParameter() { }
        }
        public class OffsetParameters
        {
            public int CalcTraceLength { get; set; }
            public BriroDor.MAC.Sem.FailMask FailMask { get; set; }
            public double LimitAbsStart { get; set; }
            public double LimitAbsStop { get; set; }
            public double LimitRelStart { get; set; }
            public double LimitRelStop { get; set; }
            public int MeasBw { get; set; }
            public double NegFreqDelta { get; set; }
            public double NoiseBwRatio { get; set; }
            public BriroDor.MAC.Sem.OffsetSide OffsetSide { get; set; }
            public BriroDor.MAC.Sem.FilterType RbwFilterType { get; set; }
            public double RelAtten { get; set; }
            public double ResBw { get; set; }
            public double Span { get; set; }
            public double SpanForMultiRbw { get; set; }
            public double StartFreq { get; set; }
            public double StartFreqMultiRbw { get; set; }
            public bool State { get; set; }
            public double StopFreq { get; set; }
            public double StopFreqMultiRbw { get; set; }
            public double SweepTime { get; set; }
            public bool SweepTimeState { get; set; }
            public double VideoBw { get; set; }
        }
        public enum OffsetSide
        {
            Neg,
            Upper,
            Lower,
            Both,
            Positive,
            Negative,
            Duplex,
            Pos,
            Right,
            Down,
            Up,
        }
        public enum PowerReferenceTypeEnum
        {
            Manual,
            CarrierIndex,
            RFBandwidth,
            MaxPwrCarrier,
            RFBandWidth,
            RFBW,
            Max,
            RefLevel,
            PowerInIbw,
        }
        public class RefCarrier
        {
            public class CarrierParameter
            {
                public int CarrierTableIndex { get; set; }
                public double CenterFrequency { get; set; }
                public double FilterAlpha { get; set; }
                public bool FilterState { get; set; }
                public double IntegBW { get; set; }
                public int ResultReferenceIndex { get; set; }
                public double Span { get; set; }
                public CarrierParameter() { }
            }
            public BriroDor.Types.AcquisitionTech AcqTech { get; set; }
            public object AverageType { get; set; }
            public int CalcRefTraceLength { get; set; }
            public System.Collections.Generic.List<BriroDor.MAC.Sem.RefCarrier.CarrierParameter> CarrierParameters { get; set; }
            public double CenterFrequency { get; set; }
            public BriroDor.MAC.Sem.FilterType FilterType { get; set; }
            public double IntegBW { get; set; }
            public global::BriroDor.MAC.PhysicsEnums.LOMode LoMode { get; set; }
            public double NoiseBWRatio { get; set; }
            public double PeakRef { get; set; }
            public BriroDor.MAC.Sem.PowerReferenceTypeEnum PowerReferenceType { get; set; }
            public double PsdRef { get; set; }
            public double PwrRef { get; set; }
            public double ResBW { get; set; }
            public double Span { get; set; }
            public double SweepTime { get; set; }
            public bool SweepTimeState { get; set; }
            public double VideoBW { get; set; }
            public RefCarrier() { }
        }
        public enum RefType
        {
            OffsetPower,
            OffsetAbs,
            OffsetRel,
            Auto,
            MaskMargin,
            MaskPowerSpectralDensity,
            Peak,
            SEM_RELATIVE,
            PSD,
            None,
            Both,
            ChanPwr,
            TotalPower,
            Absolute,
            Normalized,
            Highest,
            Integration,
            TXBandPower,
            PowerSpectralDensity,
            PeakSpectrum,
            ChannelPsd,
            SpecialPeak,
            Pwr,
            // The emission mask's reference types under the names its settings and its results give them: the total
            // (carrier) power, the power spectral density and the spectrum peak (minimum margin) reference.
            TPRef = Absolute,
            CarrierPower = Absolute,
            carrier = Absolute,
            PSDRef = Normalized,
            CarrierPSD = Normalized,
            density = Normalized,
            SpectrumPkRef = Highest,
            MinimumMarginRef = Highest,
            minMargin = Highest,
            // The radio standards' reference types: the total power reference.
            Channel = Absolute,
            ChannelPower = Absolute,
            ChannelPwr = Absolute,
            CHANPOWER = Absolute,
            minPower = Absolute,
            StepAuto = Absolute,
            Unknown = Absolute,
            IEEE_D_2_0 = Absolute,
            Ref3_AlignTx = Absolute,
            AbsPower = Absolute,
            Psd = Normalized,
        }
    }
}
