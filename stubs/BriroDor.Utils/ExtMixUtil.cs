// Stand-in for the host platform's services: ExtMixUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ExtMixUtil
    {
        public static double GetCurrentMixerMaxFreq() => default;
        public static double GetCurrentMixerMinFreq() => default;
        // The stand-in instrument has no external mixer: the UI's setup is the default one.
        public static global::Agilent.SAPhysics.ExternalMixing.MixerSetup GetUIMixerSetup() => default;
        public static bool IsMixerPathAux(global::BriroDor.InstInterfaces.IDataDictionary data) => default;
    }
}
