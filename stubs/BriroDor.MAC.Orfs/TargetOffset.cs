// Stand-in for the host platform's measurement engines and signal processing: TargetOffset (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class TargetOffset
    {
        public static BriroDor.MAC.Orfs.TargetOffset Both { get; set; }
        public static BriroDor.MAC.Orfs.TargetOffset Lower { get; set; }
        public static BriroDor.MAC.Orfs.TargetOffset LowerSideband { get; set; }
        public static object Maintain { get; set; }
        public static object None { get; set; }
        public static BriroDor.MAC.Orfs.TargetOffset Upper { get; set; }
        public static BriroDor.MAC.Orfs.TargetOffset UpperSideband { get; set; }
    }
}
