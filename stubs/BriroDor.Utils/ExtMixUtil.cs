// Stand-in for the host platform's services: ExtMixUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ExtMixUtil
    {
        public static double GetCurrentMixerMaxFreq() => default;
        public static double GetCurrentMixerMinFreq() => default;
        public static object GetUIMixerSetup() => default;
        public static bool IsMixerPathAux(global::BriroDor.InstInterfaces.IDataDictionary a0) => default;
    }
}
