// Stand-in for the host platform's services: MeasUtil (Common), helpers for measurement data keys.
namespace Common
{
    public class MeasUtil
    {
        public static string KeyArray(string key, int index) => key + "__" + index;
    }
}
