/*
 * Builds the input and trace parameters for the PvT measurement. StateFactoryTimeFreq creates the
 * burst-width, measured-burst, sample, delta, start and stop time parameters with keys from
 * NameStringTimeFreq, value bounds and defaults. Only burst width and its auto flag are then bound
 * to SCPI nodes under the measurement's SCPI name. StateFactoryTrace creates trace parameters
 * keyed by NameStringTrace, and five of them are entries in one twelve-slot list array.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SAPhysics.Interfaces30;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Defines the names of the parameters used as the input state for the PvT measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTimeFreq
    {
        public const string SampleInterval = "PVT_SampleInterval";
        public const string SampleRate = "PVT_SampleRate";
        public const string BurstWidthUI = "PVT_BurstWidth";
        public const string BurstWidthAuto = "PVT_BurstWidthAuto";
        public const string MeasuredBurstStartTime = "PVT_BurstStartTime";
        public const string MeasuredBurstStopTime = "PVT_BurstStopTime";
        public const string DeltaTime = "PVT_DeltaTime";

        public const string RestoreMeasDefaults = "RestoreMeasDefaults";
    }

    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTimeFreq : StateFactoryBase
    {
        #region Member Variables
        /// <summary>
        /// User burst width, limited to 1e-07 through 50 s with a default of 0.0002556 s, and
        /// included in save and recall.
        /// </summary>
        private ITimeParameter m_burstWidthUi;

        /// <summary>
        /// Allowed range is derived from the burst width maximum: 50 * 2 = 100 s, with a minimum of
        /// -100 s. The default is 0 s, and the value is not saved or recalled.
        /// </summary>
        private ITimeParameter m_measuredBurstStartTime;

        /// <summary>
        /// Default is the start default plus the burst width default, 0.0 + 0.0002556 = 0.0002556
        /// s. Its range of -100 to 100 s is derived from the other two parameters' maxima.
        /// </summary>
        private ITimeParameter m_measuredBurstStopTime;

        /// <summary>
        /// Defaults to true and shows "On", and it is saved and recalled.
        /// </summary>
        private IBooleanParameter m_burstWidthAuto;

        /// <summary>
        /// Keyed "Start Frequency" although it holds a time in seconds. Its range is -1 to 1000 s,
        /// with a default of 0.
        /// </summary>
        private ITimeParameter m_startTime;

        private ITimeParameter m_stopTime;

        /// <summary>
        /// Only a minimum of 0 is set here, so no upper bound is applied in this class.
        /// </summary>
        private ITimeParameter m_deltaTime;

        /// <summary>
        /// Range is 0 to 1e10 s, with a default of 0.
        /// </summary>
        private ITimeParameter m_sampleInterval;

        /// <summary>
        /// Range is 0 to 25e6, with a default of 0, and it carries no time format string.
        /// </summary>
        private IDoubleParameter m_sampleRate;
        #endregion Member Variables

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public StateFactoryTimeFreq(IDataDictionary data, TdscdmaPvTMeasurement theMeas)
            : base("StateFactoryTimeFreq")
        {
            // Must run before SetupScpiCommand, because SetScpiCommand receives m_burstWidthUi and
            // m_burstWidthAuto, which are still null until InitializeComponent creates them.
            InitializeComponent();
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Associate SCPI command with parameter
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            // For a measurement node "X", this yields "[:SENSe]:X:BURSt:WIDTh" and
            // "[:SENSe]:X:BURSt:AUTO"; the bracketed SENSe is optional in SCPI syntax.
            string node = "[:SENSe]:" + measNode;

            SetScpiCommand(m_burstWidthUi, node + ":BURSt:WIDTh", true, true);
            SetScpiCommand(m_burstWidthAuto, node + ":BURSt:AUTO", true, true);
        }

        /// <summary>
        /// Setup this instance.
        /// </summary>
        private void InitializeComponent()
        {            
            m_burstWidthUi = new TimeParameter();
            m_measuredBurstStartTime = new TimeParameter();
            m_measuredBurstStopTime = new TimeParameter();
            m_burstWidthAuto = new BooleanParameter();
            m_startTime = new TimeParameter();
            m_stopTime = new TimeParameter();
            m_deltaTime = new TimeParameter();
            m_sampleInterval = new TimeParameter();
            m_sampleRate = new DoubleParameter();

            // BurstWidthUI parameter
            ((Setting)/**/m_burstWidthUi).Key = NameStringTimeFreq.BurstWidthUI;
            ((DataObject)/**/m_burstWidthUi).FormatString = "{0:A5}s";
            ((DataObject)/**/m_burstWidthUi).DisplayName = "@";
            ((Parameter)/**/m_burstWidthUi).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_burstWidthUi).MaxValue = 50.0;
            ((NumericParameter<double>)/**/m_burstWidthUi).MinValue = 1e-07;
            ((Parameter<double>)/**/m_burstWidthUi).DefaultValue = 0.0002556000;
            ((Parameter<double>)/**/m_burstWidthUi).Value = ((Parameter<double>)/**/m_burstWidthUi).DefaultValue;
            ((Setting)/**/m_burstWidthUi).SaveRecallType = SaveRecallTypes.All;

            // MeasBurstStart Time
            ((Setting)/**/m_measuredBurstStartTime).Key = NameStringTimeFreq.MeasuredBurstStartTime;
            ((DataObject)/**/m_measuredBurstStartTime).FormatString = "{0:A5}s";
            ((DataObject)/**/m_measuredBurstStartTime).DisplayName = "@";
            ((Parameter)/**/m_measuredBurstStartTime).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_measuredBurstStartTime).MaxValue = ((NumericParameter<double>)(/**/m_burstWidthUi)).MaxValue*2;
            ((NumericParameter<double>)/**/m_measuredBurstStartTime).MinValue = -((NumericParameter<double>)(/**/m_measuredBurstStartTime)).MaxValue;
            ((Parameter<double>)/**/m_measuredBurstStartTime).DefaultValue = 0.0;
            ((Parameter<double>)/**/m_measuredBurstStartTime).Value = ((Parameter<double>)/**/m_measuredBurstStartTime).DefaultValue;
            ((Setting)/**/m_measuredBurstStartTime).SaveRecallType = SaveRecallTypes.None;

            // MeasBurstStop Time
            ((Setting)/**/m_measuredBurstStopTime).Key = NameStringTimeFreq.MeasuredBurstStopTime;
            ((DataObject)/**/m_measuredBurstStopTime).FormatString = "{0:A5}s";
            ((DataObject)/**/m_measuredBurstStopTime).DisplayName = "@";
            ((Parameter)/**/m_measuredBurstStopTime).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_measuredBurstStopTime).MaxValue = ((NumericParameter<double>)(/**/m_burstWidthUi)).MaxValue * 2;
            ((NumericParameter<double>)/**/m_measuredBurstStopTime).MinValue = -((NumericParameter<double>)(/**/m_measuredBurstStartTime)).MaxValue;
            ((Parameter<double>)/**/m_measuredBurstStopTime).DefaultValue = ((Parameter<double>)(/**/m_measuredBurstStartTime)).DefaultValue + ((Parameter<double>)(/**/m_burstWidthUi)).DefaultValue;
            ((Parameter<double>)/**/m_measuredBurstStopTime).Value = ((Parameter<double>)/**/m_measuredBurstStopTime).DefaultValue;
            ((Setting)/**/m_measuredBurstStopTime).SaveRecallType = SaveRecallTypes.None;

            // BurstWidthAuto parameter
            ((Setting)/**/m_burstWidthAuto).Key = NameStringTimeFreq.BurstWidthAuto;
            ((Parameter)/**/m_burstWidthAuto).FormattedValue = "On";
            ((Parameter<bool>)/**/m_burstWidthAuto).DefaultValue = true;
            ((Parameter<bool>)/**/m_burstWidthAuto).Value = ((Parameter<bool>)/**/m_burstWidthAuto).DefaultValue;
            ((Setting)/**/m_burstWidthAuto).SaveRecallType = SaveRecallTypes.All;

            // SampleInterval
            ((Setting)/**/m_sampleInterval).Key = NameStringTimeFreq.SampleInterval;
            ((DataObject)/**/m_sampleInterval).FormatString = "{0:A5}s";
            ((DataObject)/**/m_sampleInterval).DisplayName = "@";
            ((Parameter)/**/m_sampleInterval).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_sampleInterval).MaxValue = 10000000000;
            ((NumericParameter<double>)/**/m_sampleInterval).MinValue = 0.0;
            ((Parameter<double>)/**/m_sampleInterval).DefaultValue = 0.0;
            ((Parameter<double>)/**/m_sampleInterval).Value = 0.0;
            ((Setting)/**/m_sampleInterval).SaveRecallType = SaveRecallTypes.None;

            // SampleRate 
            ((Setting)/**/m_sampleRate).Key = NameStringTimeFreq.SampleRate;
            ((NumericParameter<double>)/**/m_sampleRate).MaxValue = 25000000.0;
            ((NumericParameter<double>)/**/m_sampleRate).MinValue = 0.0;
            ((Parameter<double>)/**/m_sampleRate).DefaultValue = 0.0;
            ((Parameter<double>)/**/m_sampleRate).Value = 0.0;
            ((Setting)/**/m_sampleRate).SaveRecallType = SaveRecallTypes.None;

            // Delta Time     
            ((Setting)/**/m_deltaTime).Key = NameStringTimeFreq.DeltaTime;
            ((DataObject)/**/m_deltaTime).FormatString = "{0:A5}s";
            ((Parameter)/**/m_deltaTime).FormattedValue = "1.0000";
            ((NumericParameter<double>)/**/m_deltaTime).MinValue = 0;
            ((Parameter<double>)/**/m_deltaTime).DefaultValue = 0.0;
            ((Parameter<double>)/**/m_deltaTime).Value = 0.0;
            ((Setting)/**/m_deltaTime).SaveRecallType = SaveRecallTypes.None;

            // Start Time
            ((Setting)/**/m_startTime).Key = "Start Frequency";
            ((DataObject)/**/m_startTime).FormatString = "{0:A5}s";
            ((DataObject)/**/m_startTime).DisplayName = "Start Time";
            ((Parameter)/**/m_startTime).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_startTime).MaxValue = 1000.0;
            ((NumericParameter<double>)/**/m_startTime).MinValue = -1.0;
            ((Parameter<double>)/**/m_startTime).DefaultValue = 0.000;
            ((Parameter<double>)/**/m_startTime).Value = ((Parameter<double>)/**/m_startTime).DefaultValue;
            ((Setting)/**/m_startTime).SaveRecallType = SaveRecallTypes.None;

            // Stop Time
            ((Setting)/**/m_stopTime).Key = "Stop Frequency";
            ((DataObject)/**/m_stopTime).FormatString = "{0:A5}s";
            ((DataObject)/**/m_stopTime).DisplayName = "Stop Time";
            ((Parameter)/**/m_stopTime).FormattedValue = "0.0 s";
            ((NumericParameter<double>)/**/m_stopTime).MaxValue = 1000.0;
            ((NumericParameter<double>)/**/m_stopTime).MinValue = -1.0;
            ((Parameter<double>)/**/m_stopTime).DefaultValue = 0.0;
            ((Parameter<double>)/**/m_stopTime).Value = ((Parameter<double>)/**/m_stopTime).DefaultValue;
            ((Setting)/**/m_stopTime).SaveRecallType = SaveRecallTypes.None;     
        }
    }

    /// <summary>
    /// Defines the names of strings representing xy traces associated with iq info.
    /// Due to a bug in the way we handle scpi requests for arrays of arrays, 
    /// this trace list mechanism is intended to be a workaround. 
    /// This trace list mechanism has some very unexpexted behavior, so make sure
    /// to carefully review this code to understand how is all set up.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTrace
    {
        public const string TraceList = "PVT_TraceList";
        public const string RawIQData = "PVT_RawIQData";
        /// <summary>
        /// Keys 244 through 248 are assigned to entries 0 through 4 of the twelve-slot trace list
        /// array, not to standalone objects.
        /// </summary>
        public const string RfEnvelopeTrace = "PVT_RfEnvelopeTrace";
        public const string MaxHoldTrace = "PVT_MaxHoldTrace";
        public const string MinHoldTrace = "PVT_MinHoldTrace";
        public const string UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";
        public const string LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";
        public const string RfEnvTraceLength = "PVT_RfEnvTraceLength";
        /// <summary>
        /// Starts with one element whose default is 0.
        /// </summary>
        public const string SlotIndexTrace = "PVT_SlotIndexTrace";
        public const string SlotAvgPwrTrace = "PVT_SlotAvgPwrTrace";
        public const string SlotWidthTrace = "PVT_SlotWidthTrace";
    }

    /// <summary>
    /// Class that defines the input state for the PvT measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTrace : StateFactoryBase
    {
        #region Member Variables
        /// <summary>
        /// trace list containing SAListParameter; index:
        /// 0-RfEvelopeTrace
        /// 1-maxTrace
        /// 2-minTrace
        /// 3-upperLimitMaskTrace
        /// 4-lowerLimitMaskTrace
        /// </summary>
        private SAListParameterArray<double> m_traceList;

        /// <summary>
        /// xy trace - raw IQ data
        /// </summary>
		private SAListParameter<double> m_rawIqData;

        /// <summary>
        /// xy trace - RF envelope trace
        /// </summary>
		private SAListParameter<double> m_rfEnvelopeTrace;

        /// <summary>
        /// xy trace - max hold trace
        /// </summary>
		private SAListParameter<double> m_maxTrace;

        /// <summary>
        /// xy trace - min hold trace
        /// </summary>
		private SAListParameter<double> m_minTrace;

        /// <summary>
        /// xy trace - upper limit mask trace
        /// </summary>
		private SAListParameter<double> m_upperLimitMaskTrace;

        /// <summary>
        /// xy trace - lower limit mask trace
        /// </summary>
		private SAListParameter<double> m_lowerLimitMaskTrace;        

        /// <summary>
        /// Length of actual trace excluding zero padding (in Old SA Explorer mode)
        /// </summary>
        private IIntParameter m_rfEnvTraceLength;

        /// <summary>
        /// index for the last point of each slot; 
        /// (see Vsa spec: VSA-General-Trace Indexes for measurements)
        /// </summary>
        private IIntParameterArray m_slotIndexTrace;

        /// <summary>
        /// average power of each slot
        /// </summary>
        private SAListParameter<double> m_slotAvgPwrTrace;
        /// <summary>
        /// width of each slot
        /// </summary>
        private SAListParameter<double> m_slotWidthTrace;

        #endregion Member Variables

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public StateFactoryTrace(IDataDictionary data)
            : base("StateFactoryTrace")
        {
            // InitializeComponent fills all twelve list entries with empty lists. It then replaces
            // the separately constructed envelope, max, min, upper-mask and lower-mask objects
            // with entries 0 through 4, so the keys set afterwards land on those array entries.
            // Entries 5 through 11 stay empty and get no key here.
            InitializeComponent();
        }

        /// <summary>
        /// Setup this instance.
        /// </summary>
        private void InitializeComponent()
        {
            m_traceList = new SAListParameterArray<double>();
            m_rawIqData = new SAListParameter<double>();
            m_rfEnvelopeTrace = new SAListParameter<double>();
            m_maxTrace = new SAListParameter<double>();
            m_minTrace = new SAListParameter<double>();
            m_upperLimitMaskTrace = new SAListParameter<double>();
            m_lowerLimitMaskTrace = new SAListParameter<double>();
            m_rfEnvTraceLength = new IntParameter();
            m_slotIndexTrace = new IntParameterArray();
            m_slotAvgPwrTrace = new SAListParameter<double>();
            m_slotWidthTrace = new SAListParameter<double>();

            // Trace list
            m_traceList.Size = 12;
            ((ScpiFactoryObject)/**/m_traceList).CustomerVisible = true;
            ((Keysight.SA.Data.ISetting)/**/m_traceList).SaveRecallType = SaveRecallTypes.None;
            ((Setting)/**/m_traceList).Key = "ResultTraceArray";
            for (int i = 0; i < m_traceList.Size; ++i)
            {
                m_traceList[i].Value = new SAListValue<double>(new double[0]);
            }
            m_rfEnvelopeTrace = m_traceList[0];
            m_maxTrace = m_traceList[1];
            m_minTrace = m_traceList[2];
            m_upperLimitMaskTrace = m_traceList[3];
            m_lowerLimitMaskTrace = m_traceList[4];        

            // xy trace - raw IQ datas
            ((Setting)/**/m_rawIqData).Key = NameStringTrace.RawIQData;
            ((ScpiFactoryObject)/**/m_rawIqData).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_rawIqData).DisabledErrorMessage = "";
            ((DataObject)/**/m_rawIqData).DisplayName = "";
            ((DataObject)/**/m_rawIqData).FormatProvider = null;
            ((Setting)/**/m_rawIqData).SaveRecallType = SaveRecallTypes.None;

            // xy trace - RF envelope trace
            ((Setting)/**/m_rfEnvelopeTrace).Key = NameStringTrace.RfEnvelopeTrace;
            ((ScpiFactoryObject)/**/m_rfEnvelopeTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_rfEnvelopeTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_rfEnvelopeTrace).DisplayName = "";
            ((DataObject)/**/m_rfEnvelopeTrace).FormatProvider = null;
            ((Setting)/**/m_rfEnvelopeTrace).SaveRecallType = SaveRecallTypes.None;
            ((Setting)/**/m_rfEnvTraceLength).Key = NameStringTrace.RfEnvTraceLength;
            ((NumericParameter<int>)/**/m_rfEnvTraceLength).MinValue = 0;
            ((Parameter<int>)/**/m_rfEnvTraceLength).DefaultValue = 0;
            ((Parameter<int>)/**/m_rfEnvTraceLength).Value = ((Parameter<int>)/**/m_rfEnvTraceLength).DefaultValue;
            ((Setting)/**/m_rfEnvTraceLength).SaveRecallType = SaveRecallTypes.None;

            // xy trace - max hold trace
            ((Setting)/**/m_maxTrace).Key = NameStringTrace.MaxHoldTrace;
            ((ScpiFactoryObject)/**/m_maxTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_maxTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_maxTrace).DisplayName = "";
            ((DataObject)/**/m_maxTrace).FormatProvider = null;
            ((Setting)/**/m_maxTrace).SaveRecallType = SaveRecallTypes.None;

            // xy trace - min hold trace
            ((Setting)/**/m_minTrace).Key = NameStringTrace.MinHoldTrace;
            ((ScpiFactoryObject)/**/m_minTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_minTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_minTrace).DisplayName = "";
            ((DataObject)/**/m_minTrace).FormatProvider = null;
            ((Setting)/**/m_minTrace).SaveRecallType = SaveRecallTypes.None;

            // XY trace - upper limit mask limit
            ((Setting)/**/m_upperLimitMaskTrace).Key = NameStringTrace.UpperLimitMaskTrace;
            ((ScpiFactoryObject)/**/m_upperLimitMaskTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_upperLimitMaskTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_upperLimitMaskTrace).DisplayName = "";
            ((DataObject)/**/m_upperLimitMaskTrace).FormatProvider = null;
            ((Setting)/**/m_upperLimitMaskTrace).SaveRecallType = SaveRecallTypes.None;

            // XY trace - lower limit mask limit
            ((Setting)/**/m_lowerLimitMaskTrace).Key = NameStringTrace.LowerLimitMaskTrace;
            ((ScpiFactoryObject)/**/m_lowerLimitMaskTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_lowerLimitMaskTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_lowerLimitMaskTrace).DisplayName = "";
            ((DataObject)/**/m_lowerLimitMaskTrace).FormatProvider = null;
            ((Setting)/**/m_lowerLimitMaskTrace).SaveRecallType = SaveRecallTypes.None;

            //Point Index for slot i
            m_slotIndexTrace.Size = 1;
            ((Setting)/**/m_slotIndexTrace).Key = NameStringTrace.SlotIndexTrace;
            ((IParameterArray<int>)/**/m_slotIndexTrace).DefaultValue = 0;
            ((ScpiFactoryObject)/**/m_slotIndexTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_slotIndexTrace).DisabledErrorMessage = "";
            ((Setting)/**/m_slotIndexTrace).SaveRecallType = SaveRecallTypes.None;

            ((Setting)/**/m_slotAvgPwrTrace).Key = NameStringTrace.SlotAvgPwrTrace;
            ((ScpiFactoryObject)/**/m_slotAvgPwrTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_slotAvgPwrTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_slotAvgPwrTrace).DisplayName = "";
            ((DataObject)/**/m_slotAvgPwrTrace).FormatProvider = null;
            ((Setting)/**/m_slotAvgPwrTrace).SaveRecallType = SaveRecallTypes.None;

            ((Setting)/**/m_slotWidthTrace).Key = NameStringTrace.SlotWidthTrace;
            ((ScpiFactoryObject)/**/m_slotWidthTrace).CustomerVisible = true;
            ((ScpiFactoryObject)/**/m_slotWidthTrace).DisabledErrorMessage = "";
            ((DataObject)/**/m_slotWidthTrace).DisplayName = "";
            ((DataObject)/**/m_slotWidthTrace).FormatProvider = null;
            ((Setting)/**/m_slotWidthTrace).SaveRecallType = SaveRecallTypes.None;
        }
    }
}
