// Stand-in for the host platform's command (SCPI) and UI layer: DataKey (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Keys of the data dictionary.
    public static class DataKey
    {
        public const string ActualSampleInterval = "ActualSampleInterval";
        public const string DetectedEmitterIdTraces = "DetectedEmitterIdTraces";
        public const string ModulationOffset = "ModulationOffset";
        public const string PulseNumberOffset = "PulseNumberOffset";
        public const string PulseTableResultArray = "PulseTableResultArray";
    }
}
