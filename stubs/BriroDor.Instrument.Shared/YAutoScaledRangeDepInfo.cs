// Stand-in for the host platform's physics and hardware layer: YAutoScaledRangeDepInfo (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class YAutoScaledRangeDepInfo : global::Common.DR.DependencyInfo
    {
        public YAutoScaledRangeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public YAutoScaledRangeDepInfo() { }
    }
}
