// Stand-in for the host platform's physics and hardware layer: ChannelPlan (BriroDor.InternalSource),
// the instrument's band channel tables. The stand-in instrument carries no band tables, so every band
// holds the single channel 0 at 0 Hz.
using BriroDor.Types;

namespace BriroDor.InternalSource
{
    public class ChannelPlan
    {
        public static ChannelPlan Instance { get; } = new ChannelPlan();
        public int MinChannelNumber(string band, RadioDevice device) => 0;
        public int MaxChannelNumber(string band, RadioDevice device) => 0;
        public int CheckChannelNumberForBetweenRanges(string band, int channelNumber, RadioDevice device) => channelNumber;
        public int ConvertFrequencyToChannelNumber(string band, double frequency, RadioDevice device) => 0;
        public double ConvertChannelNumberToFrequency(string band, int channelNumber, RadioDevice device) => 0.0;
        public string ConvertFrequencyToChannelNumberString(string band, double frequency, RadioDevice device, int channelNumber) => channelNumber.ToString();
    }
}
