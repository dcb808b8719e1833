// Stand-in for the host platform's measurement engines and signal processing: AmpcorGroupUtil (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AmpcorGroupUtil
    {
        public static bool CloseBreakMessage(object dataDictionary, bool p1, bool p2) { return default; }
        public static bool PromptBreakMessage(BriroDor.InstInterfaces.IDataDictionary dataDictionary, object p1, object p2) { return default; }
    }
}
