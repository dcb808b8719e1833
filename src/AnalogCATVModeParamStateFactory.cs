/*
 * Builds the parameter set for an analog cable TV measurement mode. The constructor creates each
 * field, gives it a key string and a default, and sets its current value to that default. Three
 * enum parameters (TV standard, line count and field rate) get registered members with resource
 * display-name lookups and are marked for state save and recall. The remaining parameters come in
 * groups of four for each of the luminance, chroma and audio1 carriers: a frequency, an auto-state
 * flag, a frequency search range and an amplitude search limit.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Platform;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class AnalogCATVModeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The constructor registers members for NTSC_M and the three PAL values only; SECAM_DK and
        /// SECAM_BG get no EnumMemberInfo in m_TvStd.
        /// </summary>
        public enum enumTvStd
        {
            NTSC_M = 0,
            PAL_DK = 1,
            PAL_BG = 2,
            PAL_I = 3,
            SECAM_DK = 4,
            SECAM_BG = 5
        };
        private IEnumParameter m_TvStd;

        /// <summary>
        /// Each member's numeric value equals the line count it names, so casting to int yields 525
        /// or 625 directly.
        /// </summary>
        public enum enumLineNum
        {
            LineNum525 = 525, 
            LineNum625 = 625
        };
        private IEnumParameter m_LineNum;

        /// <summary>
        /// As with enumLineNum, the numeric value is the field rate itself, 50 or 60.
        /// </summary>
        public enum enumFieldFreq
        {
            FieldFreq50 = 50, 
            FieldFreq60 = 60
        };
        private IEnumParameter m_FieldFreq;
       
        private IFrequencyParameter m_LineFreq;

        /// <summary>
        /// Luminance, chroma and audio1 each use the same four fields: a centre frequency, an
        /// auto-state flag defaulting to true, a frequency search range, and an amplitude search
        /// limit defaulting to 1.0e-3.
        /// </summary>
        private IFrequencyParameter m_LuminanceFreq;
        private IBooleanParameter m_LuminanceFreqAutoState;
        private IFrequencyParameter m_LuminanceSearchRange;
        private IAmplitudeParameter m_LuminanceSearchLimit;
        private IFrequencyParameter m_ChromaFreq;
        private IBooleanParameter m_ChromaFreqAutoState;
        private IFrequencyParameter m_ChromaSearchRange;
        private IAmplitudeParameter m_ChromaSearchLimit;
        private IFrequencyParameter m_Audio1Freq;
        private IBooleanParameter m_Audio1FreqAutoState;
        private IFrequencyParameter m_Audio1SearchRange;
        private IAmplitudeParameter m_Audio1SearchLimit;
        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        public AnalogCATVModeParamStateFactory(IDataDictionary data)
            : base("AnalogCATVModeParamStateFactory")
        {
            m_TvStd = new EnumParameter<enumTvStd>();
            m_TvStd.Key = "TV Standard";
            // Each EnumMemberInfo pairs an enum value with a name string, a lambda that returns a
            // resource display name and ignores its argument, a short token such as NM, an integer
            // index and two true flags.
            m_TvStd.Members.Add(new EnumMemberInfo(enumTvStd.NTSC_M, "NTSC_M", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.TVStandardMNTSC, "NM", 0, true, true));
            // PAL_BG is registered before PAL_DK with index 1, so the index follows registration
            // order and not the enum numbering (PAL_BG = 2, PAL_DK = 1).
            m_TvStd.Members.Add(new EnumMemberInfo(enumTvStd.PAL_BG, "PAL_BG", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.TVStandardBGPAL, "PBG", 1, true, true));
            m_TvStd.Members.Add(new EnumMemberInfo(enumTvStd.PAL_DK, "PAL_DK", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.TVStandardDKPAL, "PDK", 2, true, true));
            m_TvStd.Members.Add(new EnumMemberInfo(enumTvStd.PAL_I, "PAL_I", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.TVStandardIPAL, "PI", 3, true, true));
           
            // Value is copied from DefaultValue only after the default is set, so a newly built
            // factory starts at NTSC_M; the same default-then-value order is used for every
            // parameter except m_peakToMeanRatio.
            m_TvStd.DefaultValue = enumTvStd.NTSC_M;
            m_TvStd.Value = m_TvStd.DefaultValue;
            // Only the three enum parameters in this class set SaveRecallType.State; the
            // frequency, boolean and amplitude parameters leave it at whatever their types start
            // with.
            m_TvStd.SaveRecallType = SaveRecallType.State;

            m_LineNum = new EnumParameter<enumLineNum>();
            m_LineNum.Key = "line number";
            m_LineNum.Members.Add(new EnumMemberInfo(enumLineNum.LineNum525, "525 line", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.LineNum525, "525", 0, true, true));
            m_LineNum.Members.Add(new EnumMemberInfo(enumLineNum.LineNum625, "625 line", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.LineNum625, "625", 1, true, true));
            m_LineNum.DefaultValue = enumLineNum.LineNum525;
            m_LineNum.Value = m_LineNum.DefaultValue;
            m_LineNum.SaveRecallType = SaveRecallType.State;

            m_FieldFreq = new EnumParameter<enumFieldFreq>();
            m_FieldFreq.Key = "field frequency";
            m_FieldFreq.Members.Add(new EnumMemberInfo(enumFieldFreq.FieldFreq50, "50 field", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.FieldFreq50, "50", 0, true, true));
            m_FieldFreq.Members.Add(new EnumMemberInfo(enumFieldFreq.FieldFreq60, "60 field", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.FieldFreq60, "60", 1, true, true));
            // With this line the three enum defaults are NTSC_M, 525 lines and 60.
            m_FieldFreq.DefaultValue = enumFieldFreq.FieldFreq60;
            m_FieldFreq.Value = m_FieldFreq.DefaultValue;
            m_FieldFreq.SaveRecallType = SaveRecallType.State;

            m_LineFreq = new FrequencyParameter();
            m_LineFreq.Key = "line frequency";
            // The line frequency default of 15750 is a fixed value; nothing in this constructor
            // derives it from m_LineNum or m_FieldFreq.
            m_LineFreq.DefaultValue = 15750;
            m_LineFreq.Value = m_LineFreq.DefaultValue;

            m_LuminanceFreq = new FrequencyParameter();
            m_LuminanceFreq.Key = "luminance frequency ";
            m_LuminanceFreq.DefaultValue = 77.25e+6;
            m_LuminanceFreq.Value = m_LuminanceFreq.DefaultValue;

            m_LuminanceFreqAutoState = new BooleanParameter();
            m_LuminanceFreqAutoState.Key = "luminance frequency auto state";
            m_LuminanceFreqAutoState.DefaultValue = true;
            m_LuminanceFreqAutoState.Value = m_LuminanceFreqAutoState.DefaultValue;

            m_LuminanceSearchRange = new FrequencyParameter();
            m_LuminanceSearchRange.Key = "luminance frequency search range";
            // The luminance search range default of 500e+3 is wider than the 200e+3 used for
            // chroma and audio1.
            m_LuminanceSearchRange.DefaultValue = 500e+3;
            m_LuminanceSearchRange.Value = m_LuminanceSearchRange.DefaultValue;

            m_LuminanceSearchLimit = new AmplitudeParameter();
            m_LuminanceSearchLimit.Key = "luminance frequency search limit";
            m_LuminanceSearchLimit.DefaultValue = 1.0e-3;
            m_LuminanceSearchLimit.Value = m_LuminanceSearchLimit.DefaultValue;
           
            m_ChromaFreq = new FrequencyParameter();
            m_ChromaFreq.Key = "chroma frequency";
            m_ChromaFreq.DefaultValue = 80.83e+6;
            m_ChromaFreq.Value = m_ChromaFreq.DefaultValue;

            m_ChromaFreqAutoState = new BooleanParameter();
            m_ChromaFreqAutoState.Key = "chroma frequency auto state";
            m_ChromaFreqAutoState.DefaultValue = true;
            m_ChromaFreqAutoState.Value = m_ChromaFreqAutoState.DefaultValue;

            m_ChromaSearchRange = new FrequencyParameter();
            m_ChromaSearchRange.Key = "chroma frequency search range";
            m_ChromaSearchRange.DefaultValue = 200e+3;
            m_ChromaSearchRange.Value = m_ChromaSearchRange.DefaultValue;

            m_ChromaSearchLimit = new AmplitudeParameter();
            m_ChromaSearchLimit.Key = "chroma frequency search limit";
            m_ChromaSearchLimit.DefaultValue = 1.0e-3;
            m_ChromaSearchLimit.Value = m_ChromaSearchLimit.DefaultValue;
            
            m_Audio1Freq = new FrequencyParameter();
            m_Audio1Freq.Key = "audio1 frequency offset";
            m_Audio1Freq.DefaultValue = 81.75e+6;
            m_Audio1Freq.Value = m_Audio1Freq.DefaultValue;

            m_Audio1FreqAutoState = new BooleanParameter();
            m_Audio1FreqAutoState.Key = "audio1 frequency auto state";
            m_Audio1FreqAutoState.DefaultValue = true;
            m_Audio1FreqAutoState.Value = m_Audio1FreqAutoState.DefaultValue;

            m_Audio1SearchRange = new FrequencyParameter();
            m_Audio1SearchRange.Key = "audio1 frequency search range";
            m_Audio1SearchRange.DefaultValue = 200e+3;
            m_Audio1SearchRange.Value = m_Audio1SearchRange.DefaultValue;

            m_Audio1SearchLimit = new AmplitudeParameter();
            m_Audio1SearchLimit.Key = "audio1 frequency search limit";
            m_Audio1SearchLimit.DefaultValue = 1.0e-3;
            m_Audio1SearchLimit.Value = m_Audio1SearchLimit.DefaultValue;

            // Here Value is assigned before DefaultValue, unlike every other parameter; both are
            // 0.0, so the starting state is the same either way.
            m_peakToMeanRatio = new RelativeAmplitudeParameter();
            m_peakToMeanRatio.Key = "Peak To Mean Ratio For Standard";
            m_peakToMeanRatio.Value = 0.0;
            m_peakToMeanRatio.DefaultValue = 0.0;
        }

    }

}
