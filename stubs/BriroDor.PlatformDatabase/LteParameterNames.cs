// Stand-in for the host platform's services: LteParameterNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class LteParameterNames
    {
        public static object Demod_DemodLTELinkType { get; set; }
        public static object LteAdvEvmSelectedComponentCarrier_List { get; set; }
    }
}
