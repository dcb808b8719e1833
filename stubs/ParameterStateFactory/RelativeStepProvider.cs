// Stand-in for the host platform's services: RelativeStepProvider (ParameterStateFactory).
namespace ParameterStateFactory
{
    public class RelativeStepProvider
    {
        public RelativeStepProvider(double a0, string a1, global::BriroDor.InstInterfaces.IDataDictionary a2) { }
        public RelativeStepProvider() { }
    }
}
