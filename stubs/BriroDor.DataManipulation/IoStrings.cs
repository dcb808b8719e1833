// Stand-in for the host platform's data model: IoStrings (BriroDor.DataManipulation).
namespace BriroDor.DataManipulation
{
    public class IoStrings
    {
        public static object AcquisitionTime { get; set; }
        public static object ActualAcquisitionPoints { get; set; }
        public static object ArbitrarySampleRate { get; set; }
        public static object CenterFrequency { get; set; }
        public static object ChannelFilterShape { get; set; }
        public static object DataFloat { get; set; }
        public static object ElecAttBypass { get; set; }
        public static object ElecAttenuation { get; set; }
        public static object ExternalAtten { get; set; }
        public static object IFBW { get; set; }
        public static object IFTypeAuto { get; set; }
        public static object LowBandSwitchBypass { get; set; }
        public static object MechAttenBypass { get; set; }
        public static object MechAttenuation { get; set; }
        public static object PlatformDatabase { get; set; }
        public static object PreAmpMode { get; set; }
        public static object PreFilterEnable { get; set; }
        public static object PreSelectorOffset { get; set; }
        public static object RFInputPowerRange { get; set; }
        public static object SampleInterval { get; set; }
        public static object TriggerSource { get; set; }
        public static object UsePreSelector { get; set; }
    }
}
