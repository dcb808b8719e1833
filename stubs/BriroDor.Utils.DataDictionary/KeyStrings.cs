// Stand-in for the host platform's services: KeyStrings (BriroDor.Utils.DataDictionary).
// Each key reads as its own name; the radio device as the mode set-up's key for it (RadioDeviceStateFactory).
namespace BriroDor.Utils.DataDictionary
{
    public class KeyStrings
    {
        public static string PlatformDatabase => nameof(PlatformDatabase);
        public static string PreambleSignature => nameof(PreambleSignature);
        public static string PreambleSignatureAuto => nameof(PreambleSignatureAuto);
        public static string RadioDevice => "Radio Device";
        public static string SlotFormat => nameof(SlotFormat);
    }
}
