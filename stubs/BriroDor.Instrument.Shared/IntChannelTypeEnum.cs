// Stand-in for the host platform's physics and hardware layer: IntChannelTypeEnum (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum IntChannelTypeEnum
    {
        PdschUser1,
        PdschUser2,
        PdschUser3,
        PdschUser4,
    }
}
