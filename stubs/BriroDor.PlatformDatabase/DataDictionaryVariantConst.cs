// Stand-in for the host platform's services: DataDictionaryVariantConst (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class DataDictionaryVariantConst
    {
        public static string DigitalDemodPresetTo => nameof(DigitalDemodPresetTo);
        public static string RadioStandard => nameof(RadioStandard);
    }
}
