// Stand-in for the host platform's measurement engines and signal processing: OrfsMeasSetupParamStateFactory (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class OrfsMeasSetupParamStateFactory
    {
        public OrfsMeasSetupParamStateFactory(object p0, string p1, Keysight.SA.Data.DataDictionary p2) { }
        public OrfsMeasSetupParamStateFactory() { }
        public OrfsMeasSetupParamStateFactory(string p0, string p1, BriroDor.InstInterfaces.IDataDictionary p2) { }
    }
}
