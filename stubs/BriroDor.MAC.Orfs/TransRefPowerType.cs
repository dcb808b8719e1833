// Stand-in for the host platform's measurement engines and signal processing: TransRefPowerType (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class TransRefPowerType
    {
        public static BriroDor.MAC.Orfs.TransRefPowerType PowerVsTime { get; set; }
        public static BriroDor.MAC.Orfs.TransRefPowerType RMS { get; set; }
    }
}
