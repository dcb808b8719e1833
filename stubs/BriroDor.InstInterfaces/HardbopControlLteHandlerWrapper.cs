// Stand-in for the host platform's data model: HardbopControlLteHandlerWrapper (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class HardbopControlLteHandlerWrapper
    {
        public HardbopControlLteHandlerWrapper(global::BriroDor.InstInterfaces.IBebopServer bebopServer) { }
        public void Setup(global::BriroDor.MAC.Msr.IQAcqConfigWithAtten acqConfig, global::Keysight.SA.Data.BebopCalcEngineLteFdd calcEngine, bool p2, bool p3) { }
    }
}
