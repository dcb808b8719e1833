// Stand-in for the host platform's services: EnumParameterNameStrings (BriroDor.Utils).
// Each key reads as its own name.
namespace BriroDor.Utils
{
    public class EnumParameterNameStrings
    {
        public static string DemodLTELinkType => nameof(DemodLTELinkType);
        public static string McView => nameof(McView);
        public static string SweepTimeAutoRules => nameof(SweepTimeAutoRules);
    }
}
