// Stand-in for the host platform's measurement engines and signal processing: FailMask (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class FailMask
    {
        public static System.Enum Abs { get; set; }
        public static System.Enum AbsAndRel { get; set; }
        public static System.Enum AbsOrRel { get; set; }
        public static System.Enum AbsSysFloor { get; set; }
        public static System.Enum Abs_or_Rel { get; set; }
        public static BriroDor.MAC.Sem.FailMask Absolute { get; set; }
        public static System.Enum AbsoluteLimit { get; set; }
        public static System.Enum AlwaysPass { get; set; }
        public static System.Enum BackwardMask { get; set; }
        public static System.Enum Both { get; set; }
        public static System.Enum Domain { get; set; }
        public static object FailAll { get; set; }
        public static object FailRelative { get; set; }
        public static object IgnoreTest { get; set; }
        public static object NoFail { get; set; }
        public static object None { get; set; }
        public static System.Enum Normal { get; set; }
        public static System.Enum PassOnly { get; set; }
        public static System.Enum Rel { get; set; }
        public static System.Enum RelAbs { get; set; }
        public static BriroDor.MAC.Sem.FailMask RelMask { get; set; }
        public static BriroDor.MAC.Sem.FailMask Relative { get; set; }
    }
}
