/*
 * Creates the WlanPvT trace parameters: a 12-entry trace list, raw IQ data, envelope traces, the
 * envelope length, and the slot index, power and width lists, all with SaveRecallType.None.
 */
using System.ComponentModel;

using Keysight.SA.Data;

using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class StateFactoryTrace : BriroDor.Application.StateFactoryBase
    {
        // data model trace tile array
        private SAListParameterArray<float> m_TraceList;

        // RawIQ Trace Data
        private SAListParameter<float> m_RawIQData;

        // RF Power Envelope Trace.
        private SAListParameter<float> m_RfEnvelopeTrace;

        // Entire RF Power Envelope Trace.
        private SAListParameter<float> m_EntireRfEnvelopeTrace;

        // Max Trace (MaxHold).
        private SAListParameter<float> m_MaxTrace;
        // Min Trace (MinHold).
        private SAListParameter<float> m_MinTrace;

        // Ramp Up Trace.
        private SAListParameter<float> m_RampUpTrace;
        // Ramp Down Trace.
        private SAListParameter<float> m_RampDownTrace;

        // Total Length of RF Power Envelope Trace.
        private IIntParameter m_RfEnvTraceLength;

        // Slot Index Trace.
        private IIntParameterArray m_SlotIndexTrace;

        // Average Power of each slot Trace.
        private IListParameter m_SlotAvgPwrTrace;

        // Width of each slot Trace.
        private IListParameter m_SlotWidthTrace;

        #region Constructors

        /// <summary>
        /// The data dictionary argument is not read; all setup happens in InitializeComponent.
        /// </summary>
        public StateFactoryTrace(IDataDictionary data)
            : base("StateFactoryTrace")
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The lists first created for envelope, max, min, ramp up and ramp down are replaced by
        /// trace list entries 0 to 4 before keys are set, so those keys land on the list entries;
        /// entries 5 to 11 get none here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TraceList = new SAListParameterArray<float>();

            m_TraceList.Size = 12;
            m_TraceList.CustomerVisible = true;
            m_TraceList.SaveRecallType = SaveRecallType.None;
            m_TraceList.Key = NameStringTrace.TraceList;

            this.m_RawIQData = new SAListParameter<float>();
            this.m_RfEnvelopeTrace = new SAListParameter<float>();
            this.m_EntireRfEnvelopeTrace = new SAListParameter<float>();
            this.m_MaxTrace = new SAListParameter<float>();
            this.m_MinTrace = new SAListParameter<float>();
            this.m_RampUpTrace = new SAListParameter<float>();
            this.m_RampDownTrace = new SAListParameter<float>();

            this.m_RfEnvTraceLength = new IntParameter();
            this.m_SlotIndexTrace = new IntParameterArray();
            this.m_SlotAvgPwrTrace = new ListParameter();
            this.m_SlotWidthTrace = new ListParameter();


            m_RfEnvelopeTrace = m_TraceList[0];
            m_MaxTrace = m_TraceList[1];
            m_MinTrace = m_TraceList[2];
            m_RampUpTrace = m_TraceList[3];
            m_RampDownTrace = m_TraceList[4];

            //
            // RawIQData
            //
            m_RawIQData.Key = NameStringTrace.RawIQData;
            m_RawIQData.CustomerVisible = true;
            m_RawIQData.DisabledErrorMessage = "";
            m_RawIQData.DisplayName = "";
            m_RawIQData.FormatProvider = null;
            m_RawIQData.SaveRecallType = SaveRecallType.None;

            //
            // RfEnvelopeTrace
            //
            m_RfEnvelopeTrace.Key = NameStringTrace.RfEnvelopeTrace;
            m_RfEnvelopeTrace.CustomerVisible = true;
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.DisplayName = "";
            m_RfEnvelopeTrace.FormatProvider = null;
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallType.None;

            //
            // EntireRfEnvelopeTrace
            //
            m_EntireRfEnvelopeTrace.Key = NameStringTrace.EntireRfEnvelopeTrace;
            m_EntireRfEnvelopeTrace.CustomerVisible = true;
            m_EntireRfEnvelopeTrace.DisabledErrorMessage = "";
            m_EntireRfEnvelopeTrace.DisplayName = "";
            m_EntireRfEnvelopeTrace.FormatProvider = null;
            m_EntireRfEnvelopeTrace.SaveRecallType = SaveRecallType.None;

            //
            // RfEnvTraceLength
            //
            m_RfEnvTraceLength.Key = NameStringTrace.RfEnvTraceLength;
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = SaveRecallType.None;

            //
            // MaxTrace
            //
            m_MaxTrace.Key = NameStringTrace.MaxHoldTrace;
            m_MaxTrace.CustomerVisible = true;
            m_MaxTrace.DisabledErrorMessage = "";
            m_MaxTrace.DisplayName = "";
            m_MaxTrace.FormatProvider = null;
            m_MaxTrace.SaveRecallType = SaveRecallType.None;

            //
            // MinTrace
            //
            m_MinTrace.Key = NameStringTrace.MinHoldTrace;
            m_MinTrace.CustomerVisible = true;
            m_MinTrace.DisabledErrorMessage = "";
            m_MinTrace.DisplayName = "";
            m_MinTrace.FormatProvider = null;
            m_MinTrace.SaveRecallType = SaveRecallType.None;

            //
            // RampUpTrace
            //
            m_RampUpTrace.Key = NameStringTrace.RampUpTrace;
            m_RampUpTrace.CustomerVisible = true;
            m_RampUpTrace.DisabledErrorMessage = "";
            m_RampUpTrace.DisplayName = "";
            m_RampUpTrace.FormatProvider = null;
            m_RampUpTrace.SaveRecallType = SaveRecallType.None;

            //
            // RampDownTrace
            //
            m_RampDownTrace.Key = NameStringTrace.RampDownTrace;
            m_RampDownTrace.CustomerVisible = true;
            m_RampDownTrace.DisabledErrorMessage = "";
            m_RampDownTrace.DisplayName = "";
            m_RampDownTrace.FormatProvider = null;
            m_RampDownTrace.SaveRecallType = SaveRecallType.None;

            //
            // SlotIndexTrace
            //
            m_SlotIndexTrace.Size = 1;
            m_SlotIndexTrace.Key = NameStringTrace.SlotIndexTrace;

            m_SlotIndexTrace.DefaultValue = 0;
            m_SlotIndexTrace.CustomerVisible = true;
            m_SlotIndexTrace.DisabledErrorMessage = "";
            m_SlotIndexTrace.SaveRecallType = SaveRecallType.None;

            //
            // SlotAvgPwrTrace
            //
            m_SlotAvgPwrTrace.Key = NameStringTrace.SlotAvgPwrTrace;
            m_SlotAvgPwrTrace.CustomerVisible = true;
            m_SlotAvgPwrTrace.DisabledErrorMessage = "";
            m_SlotAvgPwrTrace.DisplayName = "";
            m_SlotAvgPwrTrace.FormatProvider = null;
            m_SlotAvgPwrTrace.SaveRecallType = SaveRecallType.None;

            //
            // SlotWidthTrace
            //
            m_SlotWidthTrace.Key = NameStringTrace.SlotWidthTrace;
            m_SlotWidthTrace.CustomerVisible = true;
            m_SlotWidthTrace.DisabledErrorMessage = "";
            m_SlotWidthTrace.DisplayName = "";

            m_SlotWidthTrace.FormatProvider = null;
            m_SlotWidthTrace.SaveRecallType = SaveRecallType.None;
        }

        #endregion
    }
}
