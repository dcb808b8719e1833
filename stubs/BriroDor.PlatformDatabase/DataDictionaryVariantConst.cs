// Stand-in for the host platform's services: DataDictionaryVariantConst (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class DataDictionaryVariantConst
    {
        public static object DigitalDemodPresetTo { get; set; }
        public static object RadioStandard { get; set; }
    }
}
