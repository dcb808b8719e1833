// Stand-in for the host platform's physics and hardware layer: YAutoScaledRangeDepInfo (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class YAutoScaledRangeDepInfo
    {
        public YAutoScaledRangeDepInfo(object a0) { }
        public YAutoScaledRangeDepInfo() { }
    }
}
