// Stand-in for the host platform's measurement engines and signal processing: FinalHighPassFilterModeDepInfo (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class FinalHighPassFilterModeDepInfo : global::Common.DR.DependencyInfo
    {
        public FinalHighPassFilterModeDepInfo(Keysight.SA.Data.DataDictionary p0) { }
        public FinalHighPassFilterModeDepInfo() { }
        public FinalHighPassFilterModeDepInfo(BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
