// Stand-in for the host platform's measurement engines and signal processing: AmplitudeStateFactory (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class AmplitudeStateFactory : BriroDor.Application.StateFactoryBase
    {
        public AmplitudeStateFactory(BriroDor.InstInterfaces.IDataDictionary p0) { }
        public AmplitudeStateFactory() { }
    }
}
