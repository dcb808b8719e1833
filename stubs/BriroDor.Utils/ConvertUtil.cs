// Stand-in for the host platform's services: ConvertUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ConvertUtil
    {
        public static int SafeConvertToInt32(double a0) => default;
    }
}
