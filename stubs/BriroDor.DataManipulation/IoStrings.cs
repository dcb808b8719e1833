// Stand-in for the host platform's data model: IoStrings (BriroDor.DataManipulation).
namespace BriroDor.DataManipulation
{
    public class IoStrings
    {
        public static string AcquisitionTime => nameof(AcquisitionTime);
        public static string ActualAcquisitionPoints => nameof(ActualAcquisitionPoints);
        public static string ArbitrarySampleRate => nameof(ArbitrarySampleRate);
        public static string CenterFrequency => nameof(CenterFrequency);
        public static string ChannelFilterShape => nameof(ChannelFilterShape);
        public static string DataFloat => nameof(DataFloat);
        public static string ElecAttBypass => nameof(ElecAttBypass);
        public static string ElecAttenuation => nameof(ElecAttenuation);
        public static string ExternalAtten => nameof(ExternalAtten);
        public static string IFBW => nameof(IFBW);
        public static string IFTypeAuto => nameof(IFTypeAuto);
        public static string LowBandSwitchBypass => nameof(LowBandSwitchBypass);
        public static string MechAttenBypass => nameof(MechAttenBypass);
        public static string MechAttenuation => nameof(MechAttenuation);
        public static string PlatformDatabase => nameof(PlatformDatabase);
        public static string PreAmpMode => nameof(PreAmpMode);
        public static string PreFilterEnable => nameof(PreFilterEnable);
        public static string PreSelectorOffset => nameof(PreSelectorOffset);
        public static string RFInputPowerRange => nameof(RFInputPowerRange);
        public static string SampleInterval => nameof(SampleInterval);
        public static string TriggerSource => nameof(TriggerSource);
        public static string UsePreSelector => nameof(UsePreSelector);
    }
}
