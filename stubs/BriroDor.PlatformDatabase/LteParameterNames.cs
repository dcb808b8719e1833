// Stand-in for the host platform's services: LteParameterNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class LteParameterNames
    {
        public static string Demod_DemodLTELinkType => nameof(Demod_DemodLTELinkType);
        public static string LteAdvEvmSelectedComponentCarrier_List => nameof(LteAdvEvmSelectedComponentCarrier_List);
    }
}
