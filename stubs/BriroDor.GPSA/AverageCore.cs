// Stand-in for the host platform's services: AverageCore (BriroDor.GPSA), trace averaging. The
// points first..last of src (in dB) are folded into dest from destOffset on as the count-th
// average: the first average copies, each later one moves dest by 1/count of the difference.
namespace BriroDor.GPSA
{
    public static class AverageCore
    {
        /// <summary>
        /// Averages the dB values themselves (log average).
        /// </summary>
        public static void LogPwrAvg(double[] src, int first, int last, double[] dest, int destOffset, int count, double reserved)
        {
            for (int i = first; i <= last; i++)
            {
                int d = destOffset + i - first;
                dest[d] = count <= 1 ? src[i] : dest[d] + (src[i] - dest[d]) / count;
            }
        }

        /// <summary>
        /// Averages the powers that the dB values stand for, and stores the result in dB.
        /// </summary>
        public static void PwrAvg(double[] src, int first, int last, double[] dest, int destOffset, int count, double reserved)
        {
            for (int i = first; i <= last; i++)
            {
                int d = destOffset + i - first;
                if (count <= 1)
                {
                    dest[d] = src[i];
                    continue;
                }
                double avg = System.Math.Pow(10.0, dest[d] / 10.0);
                double now = System.Math.Pow(10.0, src[i] / 10.0);
                dest[d] = 10.0 * System.Math.Log10(avg + (now - avg) / count);
            }
        }
    }
}
