// Stand-in for the host platform's measurement engines and signal processing: ModAverage (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class ModAverage
    {
        public static BriroDor.MAC.Orfs.ModAverage RMS { get; set; }
        public static object ReplaceAverage { get; set; }
    }
}
