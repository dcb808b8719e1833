/*
 * Holds the dictionary keys for time and frequency settings. The center-frequency keys carry no
 * TIM_ prefix, and SetupMac reads the same Center Frequency string as a literal to set the MAC
 * center frequency, so the two must stay in step.
 */
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
    public class NameStringsTimeFreq
    {
        public const string CaptureTime = "TIM_CaptureTime";
        public const string CenterFreq = "Center Frequency";
        public const string CFStep = "Center Frequency Step";
        public const string CFStepState = "Center Frequency Step State";
        public const string DeltaTime = "TIM_DeltaTime";
        public const string SampleInterval = "TIM_SampleInterval";
        public const string SampleRate = "TIM_SampleRate";
    }
}
