// Stand-in for the host platform's measurement engines and signal processing: FinalPEFLODepInfo (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class FinalPEFLODepInfo : global::Common.DR.DependencyInfo
    {
        public FinalPEFLODepInfo(Keysight.SA.Data.DataDictionary p0) { }
        public FinalPEFLODepInfo() { }
        public FinalPEFLODepInfo(BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
