/*
 * Defines string keys for trace-related parameters, plus a state factory that holds upper and
 * lower limit traces as float lists. The factory uses only the UpperLimitTrace and LowerLimitTrace
 * keys; the other constants are defined here but not referenced in this file. Both limit lists
 * start empty, are customer visible, and are left out of save/recall. The constructor sets
 * everything, and nothing here changes it afterwards.
 */
using System.Runtime;
using System.ComponentModel;
using System.Diagnostics;

//Custom
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Display trace name
    /// </summary>
    [DesignerCategory("")]
    public class NameStringTrace
    {
        /// <summary>
        /// RawIQDataTrace
        /// </summary>
        public const string RawIQDataTrace = "RawIQDataTrace";
        /// <summary>
        /// RfEnvelopeTrace
        /// </summary>
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        /// <summary>
        /// ITrace
        /// </summary>
        public const string ITrace = "ITrace";
        /// <summary>
        /// QTrace
        /// </summary>
        public const string QTrace = "QTrace";
        /// <summary>
        /// UpperLimitTrace
        /// </summary>
        public const string UpperLimitTrace = "UpperLimitTrace";
        /// <summary>
        /// LowerLimitTrace
        /// </summary>
        public const string LowerLimitTrace = "LowerLimitTrace";
        /// <summary>
        /// WAV_RfEnvTraceLength
        /// </summary>
        public const string RfEnvTraceLength = "WAV_RfEnvTraceLength";

        /// <summary>
        /// WAV_ITraceLength
        /// </summary>
        public const string ITraceLength = "WAV_ITraceLength";

        /// <summary>
        /// WAV_QTraceLength
        /// </summary>
        public const string QTraceLength = "WAV_QTraceLength";
            /// <summary>
        /// ResultUpdated
        /// </summary>
        public const string ResultUpdated = "ResultUpdated";
    }

    /// <summary>
    /// Stores the upper and lower limit traces.
    /// </summary>
    [DesignerCategory("")]
    public class SpectralFlatTraceResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Upper limit trace values, stored as a float list.
        /// </summary>
        private SAListParameter<float> m_UpperLimitTrace;
        /// <summary>
        /// Lower limit trace values, set up the same way as the upper list.
        /// </summary>
        private SAListParameter<float> m_LowerLimitTrace;

        /// <summary>
        /// TraceResultStateFactory Constructor
        /// </summary>
        public SpectralFlatTraceResultStateFactory()
            : base("SpectralFlatness Trace Result")
        {
            // The key comes from NameStringTrace.UpperLimitTrace, whose text is the same as the
            // constant's name.
            m_UpperLimitTrace = new SAListParameter<float>();
            m_UpperLimitTrace.Key = NameStringTrace.UpperLimitTrace;
            m_UpperLimitTrace.CustomerVisible = true;
            // Ignore keeps the limit trace out of saved and recalled state.
            m_UpperLimitTrace.SaveRecallType = eSaveRecallType.Ignore;
            // The default is a zero-length array, so before any limits are set the trace has no
            // points rather than being null.
            m_UpperLimitTrace.DefaultValue = new SAListValue<float>(new float[] { });

            m_LowerLimitTrace = new SAListParameter<float>();
            m_LowerLimitTrace.Key = NameStringTrace.LowerLimitTrace;
            m_LowerLimitTrace.CustomerVisible = true;
            m_LowerLimitTrace.SaveRecallType = eSaveRecallType.Ignore;
            // This matches the upper list's setup; only the key differs.
            m_LowerLimitTrace.DefaultValue = new SAListValue<float>(new float[] { });
        }
    }
}
