// Stand-in for the host platform's data model: CE (Keysight.SA.Data): the data dictionary key names of the complex-spectrum measurement.
namespace Keysight.SA.Data
{
    public class CE
    {
        public static class Acq
        {
            public const string AdcCorrectionStateTag = "Acq.AdcCorrectionStateTag";
            public const string AdcDitherAutoTag = "Acq.AdcDitherAutoTag";
            public const string AdcDitherStateTag = "Acq.AdcDitherStateTag";
            public const string AnalogFilterBwccAutoTag = "Acq.AnalogFilterBwccAutoTag";
            public const string AnalogFilterBwccStateTag = "Acq.AnalogFilterBwccStateTag";
            public const string ChannelFilterBw = "Acq.ChannelFilterBw";
            public const string ChannelFilterBwAuto = "Acq.ChannelFilterBwAuto";
            public const string ChannelFilterBwRatio = "Acq.ChannelFilterBwRatio";
            public const string IFBwTag = "Acq.IFBwTag";
            public const string IFFilterShapeTag = "Acq.IFFilterShapeTag";
            public const string InternalBW = "Acq.InternalBW";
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
            public const string StartFrequency = "Input.StartFrequency";
        }
        public static class Sweep
        {
            public const string Span = "Sweep.Span";
        }
        public static class Traces
        {
            public const string FilterAlpha = "Traces.FilterAlpha";
        }
    }
}
