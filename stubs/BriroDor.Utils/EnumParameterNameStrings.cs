// Stand-in for the host platform's services: EnumParameterNameStrings (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class EnumParameterNameStrings
    {
        public static object DemodLTELinkType { get; set; }
        public static string McView { get; set; }
        public static object SweepTimeAutoRules { get; set; }
    }
}
