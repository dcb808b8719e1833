// Stand-in for the host platform's services: KeyStrings (BriroDor.Utils.DataDictionary).
// Each key reads as its own name; the radio device, the W-CDMA slot format and PRACH preamble signature as the keys
// the settings are made under (RadioDeviceStateFactory, the W-CDMA rho and its set-up).
namespace BriroDor.Utils.DataDictionary
{
    public class KeyStrings
    {
        public static string PlatformDatabase => nameof(PlatformDatabase);
        public static string PreambleSignature => "Preamble Signature";
        public static string PreambleSignatureAuto => "Preamble Signature Auto";
        public static string RadioDevice => "Radio Device";
        public static string SlotFormat => "Slot Format";
    }
}
