// Stand-in for the host platform's services: ViewUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ViewUtil
    {
        public static bool IsTraceZoomOn(global::BriroDor.InstInterfaces.IDataDictionary data) => default;
        public static bool IsUserView() => default;
    }
}
