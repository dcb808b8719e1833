// Stand-in for the host platform's services: KeyStrings (BriroDor.Utils.DataDictionary).
namespace BriroDor.Utils.DataDictionary
{
    public class KeyStrings
    {
        public static object PlatformDatabase { get; set; }
        public static string PreambleSignature { get; set; }
        public static string PreambleSignatureAuto { get; set; }
        public static string RadioDevice { get; set; }
        public static string SlotFormat { get; set; }
    }
}
