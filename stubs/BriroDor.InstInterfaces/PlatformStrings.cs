// Stand-in for the host platform's data model: PlatformStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class PlatformStrings
    {
        public const string DIFB40MAvailable = "DIFB40MAvailable";
        public const string MaxIfGainInDb = "MaxIfGainInDb";
        public const string WBDIFAvailable = "WBDIFAvailable";
    }
}
