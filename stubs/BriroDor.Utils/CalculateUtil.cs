// Stand-in for the host platform's services: CalculateUtil (BriroDor.Utils), the long code mask as its 42 bits,
// the most significant first.
namespace BriroDor.Utils
{
    public class CalculateUtil
    {
        public static int[] GetBinLongCodeMask(long longCodeMask)
        {
            var bits = new int[42];
            for (int i = 0; i < bits.Length; i++) bits[bits.Length - 1 - i] = (int)((longCodeMask >> i) & 1);
            return bits;
        }
    }
}
