// Stand-in for the host platform's services: TriggerParamFactory (BriroDor.Application.StateFactories).
namespace BriroDor.Application.StateFactories
{
    public class TriggerParamFactory : global::BriroDor.Application.StateFactoryBase
    {
        public TriggerParamFactory(bool a0, object a1, object a2, bool a3, bool a4, object a5, global::BriroDor.Types.TriggerSource[] a6, object a7, bool a8, bool a9, bool a10) { }
        public TriggerParamFactory() { }
    }
}
