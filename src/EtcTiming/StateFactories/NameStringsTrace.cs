/*
 * Holds the dictionary keys for the timing trace data and its length, both as TIM_-prefixed string
 * constants.
 */
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.Physics;
using Keysight.SA.Data;
using BriroDor.Types;
using Agilent.TMFramework;
using BriroDor.Instrument;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
    public class NameStringsTrace
    {
        public const string TimingTrace = "TIM_TimingTrace";
        public const string TimingTraceLength = "TIM_TimingTraceLength";
    }
}
