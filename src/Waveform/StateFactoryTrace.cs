using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Keys for the waveform trace lists and their length parameters.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTrace
    {
        public const string RawIQDataTrace = "WAV_RawIQDataTrace";     
        public const string RfEnvelopeTrace = "WAV_RfEnvelopeTrace";
        public const string ITrace = "WAV_ITrace";
        public const string QTrace = "WAV_QTrace";
        public const string RfEnvTraceLength = "WAV_RfEnvTraceLength";
        public const string ITraceLength = "WAV_ITraceLength";
        public const string QTraceLength = "WAV_QTraceLength";
    }

    
    /// <summary>
    /// Keys for the predistortion result lists. The constructor below creates parameters only for
    /// the lookup tables, the scalar results and the invalid trace.
    /// </summary>
    public class NameStringDPDTrace
    {
        public const string DpdLutAmAmV = "dpdLutAmAmV";
        public const string DpdLutAmPmV = "dpdLutAmPmV";
        public const string DpdLutXV = "dpdLutXV";
        public const string DiffEVM = "diffEVM";
        public const string AmAmXV = "amAmXV";
        public const string AmAmYV = "amAmYV";
        public const string AmPmXV = "amPmXV";
        public const string AmPmYV = "amPmYV";
        public const string ScalarResults = "ScalarResults";
        public const string InvalidTrace = "InvalidTrace";
    }

    /// <summary>
    /// The base receives this factory's name; no data dictionary is passed in.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTrace : StateFactoryBase
    {
        private NativeSingleListParameter m_RawIQDataTrace;
        private NativeSingleListParameter m_RfEnvelopeTrace;
        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;

        /// <summary>
        /// Lengths are kept as separate integer parameters next to the list parameters, each with a
        /// minimum of 0.
        /// </summary>
        private IIntParameter m_RfEnvTraceLength;
        private IIntParameter m_ITraceLength;
        private IIntParameter m_QTraceLength;

        private NativeSingleListParameter _dpdLutAmAmV;
        private NativeSingleListParameter _dpdLutAmPmV;
        private NativeSingleListParameter _dpdLutXV;
        private NativeSingleListParameter _dpdScalarResults;
        private NativeSingleListParameter _dpdInvalidTrace;

        #region Constructor
        public StateFactoryTrace()
            : base("StateFactoryTrace")
        {
            m_RawIQDataTrace = new NativeSingleListParameter();
            m_RawIQDataTrace.Key = NameStringTrace.RawIQDataTrace;
            m_RawIQDataTrace.CustomerVisible = true;
            m_RawIQDataTrace.DisabledErrorMessage = "";
            m_RawIQDataTrace.DisplayName = "";
            m_RawIQDataTrace.FormatProvider = null;
            // Trace data is not stored in saved states. Only the default is set, so Value is not
            // assigned here.
            m_RawIQDataTrace.SaveRecallType = MeasRecallRestoreBehavior.None;

            // An empty float array is the default, so a trace read before any result is stored has
            // zero points.
            m_RawIQDataTrace.DefaultValue = new NativeSingleListValue(new float[] { });

            m_RfEnvelopeTrace = new NativeSingleListParameter();
            m_RfEnvelopeTrace.Key = NameStringTrace.RfEnvelopeTrace;
            m_RfEnvelopeTrace.CustomerVisible = true;
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.DisplayName = "";
            m_RfEnvelopeTrace.FormatProvider = null;
            m_RfEnvelopeTrace.SaveRecallType = MeasRecallRestoreBehavior.None;

            m_RfEnvelopeTrace.DefaultValue = new NativeSingleListValue(new float[] { });

            m_ITrace = new NativeSingleListParameter();
            m_ITrace.Key = NameStringTrace.ITrace;
            m_ITrace.CustomerVisible = true;
            m_ITrace.DisabledErrorMessage = "";
            m_ITrace.DisplayName = "";
            m_ITrace.FormatProvider = null;
            m_ITrace.SaveRecallType = MeasRecallRestoreBehavior.None;

            m_ITrace.DefaultValue = new NativeSingleListValue(new float[] { });

            m_QTrace = new NativeSingleListParameter();
            m_QTrace.Key = NameStringTrace.QTrace;
            m_QTrace.CustomerVisible = true;
            m_QTrace.DisabledErrorMessage = "";
            m_QTrace.DisplayName = "";
            m_QTrace.FormatProvider = null;
            m_QTrace.SaveRecallType = MeasRecallRestoreBehavior.None;

            m_QTrace.DefaultValue = new NativeSingleListValue(new float[] { });

            // Unlike the trace lists, the lengths are restored at user preset, each starting at 0.
            m_RfEnvTraceLength = new IntParameter();
            m_RfEnvTraceLength.Key = NameStringTrace.RfEnvTraceLength;
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_ITraceLength = new IntParameter();
            m_ITraceLength.Key = NameStringTrace.ITraceLength;
            m_ITraceLength.MinValue = 0;
            m_ITraceLength.DefaultValue = 0;
            m_ITraceLength.Value = m_ITraceLength.DefaultValue;
            m_ITraceLength.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            m_QTraceLength = new IntParameter();
            m_QTraceLength.Key = NameStringTrace.QTraceLength;
            m_QTraceLength.MinValue = 0;
            m_QTraceLength.DefaultValue = 0;
            m_QTraceLength.Value = m_QTraceLength.DefaultValue;
            m_QTraceLength.SaveRecallType = MeasRecallRestoreBehavior.UserPreset;

            // These parameters set only a key, the save/recall behaviour and an empty default;
            // visibility and display name are left unset.
            _dpdLutAmAmV = new NativeSingleListParameter();
            _dpdLutAmAmV.Key = NameStringDPDTrace.DpdLutAmAmV;
            _dpdLutAmAmV.SaveRecallType = MeasRecallRestoreBehavior.None;
            _dpdLutAmAmV.DefaultValue = new NativeSingleListValue(new float[] { });

            _dpdLutAmPmV = new NativeSingleListParameter();
            _dpdLutAmPmV.Key = NameStringDPDTrace.DpdLutAmPmV;
            _dpdLutAmPmV.SaveRecallType = MeasRecallRestoreBehavior.None;
            _dpdLutAmPmV.DefaultValue = new NativeSingleListValue(new float[] { });

            _dpdLutXV = new NativeSingleListParameter();
            _dpdLutXV.Key = NameStringDPDTrace.DpdLutXV;
            _dpdLutXV.SaveRecallType = MeasRecallRestoreBehavior.None;
            _dpdLutXV.DefaultValue = new NativeSingleListValue(new float[] { });

            _dpdScalarResults = new NativeSingleListParameter();
            _dpdScalarResults.Key = NameStringDPDTrace.ScalarResults;
            _dpdScalarResults.SaveRecallType = MeasRecallRestoreBehavior.None;
            _dpdScalarResults.DefaultValue = new NativeSingleListValue(new float[] { });

            _dpdInvalidTrace = new NativeSingleListParameter();
            _dpdInvalidTrace.Key = NameStringDPDTrace.InvalidTrace;
            _dpdInvalidTrace.SaveRecallType = MeasRecallRestoreBehavior.None;
            // The single NaN makes this list non-empty, and Value is set explicitly so the NaN is
            // readable from construction.
            _dpdInvalidTrace.DefaultValue = new NativeSingleListValue(new float[] { float.NaN });
            _dpdInvalidTrace.Value = _dpdInvalidTrace.DefaultValue;
            
            // Runs last, after every parameter field exists.
            Initialize();
        }
        private void Initialize()
        {
            // This is the same node prefix the time and frequency factory uses for its commands.
            string node = "[:SENSe]:WAVeform";
            SetupScpiCommand(node);
        }
        #endregion
        protected void SetupScpiCommand(string node)
        {
           
        }
    }
}
