// Stand-in for the host platform's services: CalculateUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class CalculateUtil
    {
        public static int[] GetBinLongCodeMask(long a0) => default;
    }
}
