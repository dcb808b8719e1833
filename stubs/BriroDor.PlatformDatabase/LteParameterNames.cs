// Stand-in for the host platform's services: LteParameterNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class LteParameterNames
    {
        public static string Demod_DemodLTELinkType => "DemodLTELinkType";
        public static global::Keysight.SA.Data.SettingKeyString LteAdvEvmSelectedComponentCarrier_List => new global::Keysight.SA.Data.SettingKeyString("LteAdvEvmSelectedComponentCarrier");
    }
}
