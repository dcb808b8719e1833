// Stand-in for the host platform's command (SCPI) and UI layer: DataName (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Keys of the data dictionary.
    public static class DataName
    {
        public const string CenterFrequency = "CenterFrequency";
        public const string ChannelPowerResultTraceArray = "ChannelPowerResultTraceArray";
        public const string CMMBShoulderLeftWindowSpecTraceArray = "CMMBShoulderLeftWindowSpecTraceArray";
        public const string CMMBShoulderRightWindowSpecTraceArray = "CMMBShoulderRightWindowSpecTraceArray";
        public const string CMMBUsefulSignalBW = "CMMBUsefulSignalBW";
        public const string Span = "Span";
        public const string SweepPoints = "SweepPoints";
    }
}
