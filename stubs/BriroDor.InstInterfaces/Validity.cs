// Stand-in for the host platform's data model: Validity (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class Validity
    {
        public static object FilterNotApplied { get; set; }
        public static object InsufficientData { get; set; }
        public static object NoMod { get; set; }
        public static object Truncated { get; set; }
    }
}
