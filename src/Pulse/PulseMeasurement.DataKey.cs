/*
 * Holds the string keys under which the pulse measurement's parameters are stored in, and looked
 * up from, its data dictionary, so every reader and writer uses one shared spelling.
 */
namespace BriroDor.Measurements.Pulse
{
    public partial class PulseMeasurement
    {
        /// <summary>
        /// Keys of the measurement's parameters in its data dictionary.
        /// </summary>
        public static class DataKey
        {
            /// <summary>
            /// Each constant's value equals its own name, so renaming a constant without changing
            /// its string keeps existing lookups working.
            /// </summary>
            public const string SampleRate = "SampleRate";
            public const string DemodPulseAcqLen = "DemodPulseAcqLen";
            public const string DemodPulseAcqExtraSmp = "DemodPulseAcqExtraSmp";
            public const string GateState = "GateState";
            public const string IFGain = "IFGain";
            public const string IFGainAuto = "IFGainAuto";
            public const string TotalAtten = "TotalAtten";
            public const string RecordLength = "RecordLength";
            public const string StartPulseNumber = "StartPulseNumber";
            public const string StopPulseNumber = "StopPulseNumber";
            public const string LongPulseTableResultArray = "LongPulseTableResultArray";
        }
    }
}
