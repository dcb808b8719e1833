// Stand-in for the host platform's physics and hardware layer: ChannelPlan (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class ChannelPlan
    {
        public enum Instance
        {
            ConvertFrequencyToChannelNumberString,
            ConvertFrequencyToChannelNumber,
            ConvertChannelNumberToFrequency,
            MinChannelNumber,
            MaxChannelNumber,
            CheckChannelNumberForBetweenRanges,
        }
    }
}
