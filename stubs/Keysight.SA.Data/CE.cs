// Stand-in for the host platform's data model: CE (Keysight.SA.Data): the data dictionary key names of the complex-spectrum measurement, as its state factories give them.
namespace Keysight.SA.Data
{
    public class CE
    {
        public static class Acq
        {
            public const string AdcCorrectionStateTag = "SPEC_AdcCorrectionState";
            public const string AdcDitherAutoTag = "SPEC_AdcDitherAuto";
            public const string AdcDitherStateTag = "SPEC_AdcDitherState";
            public const string AnalogFilterBwccAutoTag = "SPEC_AnalogFilterBwccAuto";
            public const string AnalogFilterBwccStateTag = "SPEC_AnalogFilterBwccState";
            public const string ChannelFilterBw = "SPEC_ChannelFilterBw";
            public const string ChannelFilterBwAuto = "SPEC_ChannelFilterBwAuto";
            public const string ChannelFilterBwRatio = "SPEC_ChannelFilterBwRatio";
            public const string IFBwTag = "SPEC_Pre-FFT BW";
            public const string IFFilterShapeTag = "SPEC_IFFilterShape";
            public const string InternalBW = "SPEC_Pre-FFT BW";
        }
        public static class Configuration
        {
            public const string ActiveDBTag = "ActiveDB";
        }
        public static class Input
        {
            public const string CenterFrequencyTag = "Center Frequency";
            public const string InputPortTag = "Input Port";
            public const string RFInputPortTag = "RF Input Port";
            public const string StartFrequency = "SPEC_StartFreq";
        }
        public static class Sweep
        {
            public const string Span = "SPEC_Span";
        }
        public static class Traces
        {
            public const string FilterAlpha = "FilterAlpha";
        }
    }
}
