// Stand-in for the host platform's data model: HardbopControlLteHandlerWrapper (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class HardbopControlLteHandlerWrapper
    {
        public HardbopControlLteHandlerWrapper(global::BriroDor.InstInterfaces.IBebopServer p0) { }
        public void Setup(global::BriroDor.MAC.Msr.IQAcqConfigWithAtten p0, global::Keysight.SA.Data.BebopCalcEngineLteFdd p1, bool p2, bool p3) { }
    }
}
