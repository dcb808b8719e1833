// Stand-in for the host platform's data model: ParamKeys (BriroDor.Types).
namespace BriroDor.Types
{
    public class ParamKeys
    {
        public const string CENTER_FREQUENCY = "CENTER_FREQUENCY";
        public const string SPAN = "SPAN";
        public const string INTERNAL_PREAMP = "INTERNAL_PREAMP";
        public const string INTERNAL_PREAMP_BAND = "INTERNAL_PREAMP_BAND";
        public const string SPECTRUMDETECTOR = "SPECTRUMDETECTOR";
        public const string TRACETYPE = "TRACETYPE";
        public const string RESBW = "RESBW";
        public const string RESBWSHAPE = "RESBWSHAPE";
        public const string VIDEOBW = "VIDEOBW";
        public const string AVERAGENUM = "AVERAGENUM";
        public const string AVERAGE_STATE = "AVERAGE_STATE";
        public const string AVERAGE_MODE = "AVERAGE_MODE";
        public const string INTEG_BW = "INTEG_BW";
        public const string IFGAINAUTO = "IFGAINAUTO";
        public const string IFGAIN = "IFGAIN";
        public const string RRCFILTERONOFF = "RRCFILTERONOFF";
        public const string RRCFILTERBW = "RRCFILTERBW";
        public const string RRCFILTERALPHA = "RRCFILTERALPHA";
        public const string PSD_UNIT = "PSD_UNIT";
        public const string TRIGGERSOURCE = "TRIGGERSOURCE";
        public const string DIGITALSWEEPTIME = "DIGITALSWEEPTIME";
        public const string SWEEPTIMEAUTOMAN = "SWEEPTIMEAUTOMAN";
        public const string RULE_OF_AUTOSWEEPTIME = "RULE_OF_AUTOSWEEPTIME";
        public const string DIGITALSWEEPPOINTS = "DIGITALSWEEPPOINTS";
        public const string YSCALEUNIT = "YSCALEUNIT";
        public const string IMPEDANCE_OHM = "IMPEDANCE_OHM";
        public const string YREFVALUE = "YREFVALUE";
        public const string AVG_NUM = "AVG_NUM";
        public const string RBW_AUTOMAN = "RBW_AUTOMAN";
        public const string VBW = "VBW";
        public const string VBW_AUTOMAN = "VBW_AUTOMAN";
        public const string RRC_FILTER_BW = "RRC_FILTER_BW";
        public const string RRC_FILTER_ALPHA = "RRC_FILTER_ALPHA";
        public const string RRC_FILTER_ONOFF = "RRC_FILTER_ONOFF";
        public const string SWEEPPOINTS = "SWEEPPOINTS";
        public const string DETECTOR_AUTOMAN = "DETECTOR_AUTOMAN";
        public const string RESULT_CLIMITS_FAIL = "RESULT_CLIMITS_FAIL";
        public const string UNITCONVERSION_YSCALEUNIT = "UNITCONVERSION_YSCALEUNIT";
    }
}
