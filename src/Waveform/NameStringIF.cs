/*
 * String keys for the waveform measurement's IF parameters. StateFactoryIF assigns them as the Key
 * of each parameter it builds. Most carry a WAV_ prefix, the two analog filter keys use SPEC_, and
 * FreqRpg has no prefix at all.
 */
namespace BriroDor.Measurements.Waveform
{
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class NameStringIF
    {
        // IQ Input State Keys (no NDD entry)
        public const string InfoBw = "WAV_InfoBw";
        public const string ChannelFilterBw = "WAV_ChannelFilterBw";
        public const string ChannelFilterBwAuto = "WAV_ChannelFilterBwAuto";
        public const string ChannelFilterBwRatio = "WAV_ChannelFilterBwRatio";
        public const string IFFilterShape = "WAV_IFFilterShape";
        public const string IFFilterShapeBwcc = "WAV_IFFilterShapeBwcc";
        public const string IFGain = "WAV_IFGain";
        public const string IFGainHW = "WAV_IFGainHW";
        public const string ExtendIfFlatness = "WAV_ExtendIfFlatness";
        public const string IFFlatnessOnOff = "WAV_IFFlatnessOnOff";
        /// <summary>
        /// These two strings use the SPEC_ prefix rather than WAV_, so anything that looks these
        /// keys up by string must match that spelling exactly.
        /// </summary>
        public const string AnalogFilterBwccState = "SPEC_AFilt";
        public const string AnalogFilterBwccAuto = "SPEC_AFiltOnOff";
        public const string PreAdcFilterBw = "WAV_PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "WAV_PreAdcFilterBwOnOff";
        public const string FreqRpg = "FreqRpg";
    }
}
