// Stand-in for the host platform's data model: MeasResStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MeasResStrings
    {
        public const string R_BPF_A = "R_BPF_A";
        public const string R_BPF_C = "R_BPF_C";
        public const string R_BPF_CCIR1K = "R_BPF_CCIR1K";
        public const string R_BPF_CCIR2K = "R_BPF_CCIR2K";
        public const string R_BPF_CCIRUN = "R_BPF_CCIRUN";
        public const string R_BPF_CCITT = "R_BPF_CCITT";
        public const string R_BPF_COM = "R_BPF_COM";
        public const string R_BPF_OFF = "R_BPF_OFF";
        public const string R_CarrierFreq_Off = "R_CarrierFreq_Off";
        public const string R_HPF_20 = "R_HPF_20";
        public const string R_HPF_300 = "R_HPF_300";
        public const string R_HPF_400 = "R_HPF_400";
        public const string R_HPF_50 = "R_HPF_50";
        public const string R_HPF_MANUAL = "R_HPF_MANUAL";
        public const string R_HPF_OFF = "R_HPF_OFF";
        public const string R_LPF_15 = "R_LPF_15";
        public const string R_LPF_3 = "R_LPF_3";
        public const string R_LPF_30 = "R_LPF_30";
        public const string R_LPF_300 = "R_LPF_300";
        public const string R_LPF_300K = "R_LPF_300K";
        public const string R_LPF_80 = "R_LPF_80";
        public const string R_LPF_EXCEED20K = "R_LPF_EXCEED20K";
        public const string R_LPF_OFF = "R_LPF_OFF";
        public const string US_AnalogOutScale_Adj = "US_AnalogOutScale_Adj";
        public const string US_DEMODWAVEFORMADJUST = "US_DEMODWAVEFORMADJUST";
        public const string US_EXP4FORMAT = "US_EXP4FORMAT";
        public const string US_FREQ_FORMAT = "US_FREQ_FORMAT";
        public const string US_ManualLPF_Cutoff = "US_ManualLPF_Cutoff";
        public const string US_REFTRACE_DISABLEDMESSAGE = "US_REFTRACE_DISABLEDMESSAGE";
        public const string US_SIGNALING_FREQ = "US_SIGNALING_FREQ";
        public const string US_SINAD_BW = "US_SINAD_BW";
        public const string UnitStringBlocks = "UnitStringBlocks";
    }
}
