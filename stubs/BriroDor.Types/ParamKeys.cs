// Stand-in for the host platform's data model: ParamKeys (BriroDor.Types).
namespace BriroDor.Types
{
    public class ParamKeys
    {
        // The data dictionary keys of the channel power settings and results, as the channel power measurements'
        // factories make them.
        public const string CENTER_FREQUENCY = "Center Frequency";
        public const string SPAN = "Span";
        public const string INTERNAL_PREAMP = "Internal Preamp";
        public const string INTERNAL_PREAMP_BAND = "Internal Preamp Band";
        public const string SPECTRUMDETECTOR = "Detector";
        public const string TRACETYPE = "Trace Type";
        public const string RESBW = "Resolution Band Width";
        public const string RESBWSHAPE = "Resolution Bandwidth Shape";
        public const string VIDEOBW = "Video Bandwidth";
        public const string AVERAGENUM = "Average Number";
        public const string AVERAGE_STATE = "Average State";
        public const string AVERAGE_MODE = "Average Mode";
        public const string INTEG_BW = "Integ BW";
        public const string IFGAINAUTO = "IFGainAuto";
        public const string IFGAIN = "IFGain";
        public const string RRCFILTERONOFF = "RRC Filter State";
        public const string RRCFILTERBW = "RRC Filter BW";
        public const string RRCFILTERALPHA = "RRC Filter Alpha";
        public const string PSD_UNIT = "PSD Unit";
        public const string TRIGGERSOURCE = "TriggerSource";
        public const string DIGITALSWEEPTIME = "Sweep Time";
        public const string SWEEPTIMEAUTOMAN = "Sweep Time Auto";
        public const string RULE_OF_AUTOSWEEPTIME = "Auto Sweep Time Rules";
        public const string DIGITALSWEEPPOINTS = "Sweep Points";
        public const string YSCALEUNIT = "Y Axis Unit";
        public const string IMPEDANCE_OHM = "Impedance";
        public const string YREFVALUE = "YRefValue";
        public const string AVG_NUM = "Average Number";
        public const string RBW_AUTOMAN = "Resolution Bandwidth Auto";
        public const string VBW = "Video Bandwidth";
        public const string VBW_AUTOMAN = "Video Bandwidth Auto";
        public const string RRC_FILTER_BW = "RRC Filter BW";
        public const string RRC_FILTER_ALPHA = "RRC Filter Alpha";
        public const string RRC_FILTER_ONOFF = "RRC Filter State";
        public const string SWEEPPOINTS = "Sweep Points";
        public const string DETECTOR_AUTOMAN = "Detector Auto";
        public const string RESULT_CLIMITS_FAIL = "Calculate Climits Fail";
        public const string UNITCONVERSION_YSCALEUNIT = "UnitConversionForYAxisUnit";
    }
}
