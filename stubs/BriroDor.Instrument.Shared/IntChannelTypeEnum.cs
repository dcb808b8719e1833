// Stand-in for the host platform's physics and hardware layer: IntChannelTypeEnum (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum IntChannelTypeEnum
    {
    }
}
