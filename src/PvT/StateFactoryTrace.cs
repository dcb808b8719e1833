/*
 * Builds the power-versus-time trace parameters for one measurement mode. A 12-slot float list
 * array holds the display traces. Slots 0–4 are aliased by named fields in every mode, and slots
 * 5–9 only in TDMA or WCDMA. WiMAX OFDMA adds a 12-entry enable-state array and double-valued
 * power result lists. Every mode also gets the raw I/Q trace, index arrays and slot width
 * parameters, all keyed from NameStringTrace.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    [DesignerCategory("")]
    public class StateFactoryTrace : StateFactoryBase
    {
        public StateFactoryTrace(IDataDictionary data, MeasMode measMode) : base("StateFactoryTrace")
        {
            // The mode must be stored before InitializeComponent, because that method branches on
            // it.
            m_MeasMode = measMode;
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // PVT_TraceList
            //
            m_TraceList = new SAListParameterArray<float>();
            m_TraceList.Size = 12; // The size should be equal to number of trace
            m_TraceList.CustomerVisible = true;
            m_TraceList.SaveRecallType = RecallType.StateAndData;
            m_TraceList.Key = NameStringTrace.TraceList;

            m_RawIQDataTrace = new SAListParameter<float>();
            m_RfEnvTraceLength = new IntParameter();
            m_BurstIndexTrace = new IntParameterArray();
            m_RegionIndexTrace = new IntParameterArray();
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_EnableStateTrace = new BooleanParameterArray();
                m_AvgPwrAbsTrace = new SAListParameter<double>();
                m_AvgPwrRelTrace = new SAListParameter<double>();
                m_MaxPkPwrAbsTrace = new SAListParameter<double>();
                m_MaxPkPwrRelTrace = new SAListParameter<double>();
                m_MinPkPwrAbsTrace = new SAListParameter<double>();
                m_MinPkPwrRelTrace = new SAListParameter<double>();
                m_RelToUpperLimitTrace = new SAListParameter<double>();
                m_RelToLowerLimitTrace = new SAListParameter<double>();
            }
            m_RfEnvelopeTrace = m_TraceList[0];
            m_MaxTrace = m_TraceList[1];
            m_MinTrace = m_TraceList[2];
            m_UpperLimitMaskTrace = m_TraceList[3];
            m_LowerLimitMaskTrace = m_TraceList[4];
            if ((m_MeasMode == MeasMode.TDMA) || (m_MeasMode == MeasMode.WCDMA))
            {
                m_SelectedRfEnvelopeTrace = m_TraceList[5];
                m_SelectedMaxTrace = m_TraceList[6];
                m_SelectedMinTrace = m_TraceList[7];
                m_SelectedUpperLimitMaskTrace = m_TraceList[8];
                m_SelectedLowerLimitMaskTrace = m_TraceList[9];
            }
            //
            // PVT_RawIQDataTrace
            //
            m_RawIQDataTrace.Key = NameStringTrace.RawIQDataTrace;
            m_RawIQDataTrace.CustomerVisible = true;
            m_RawIQDataTrace.DisabledErrorMessage = "";
            m_RawIQDataTrace.DisplayName = "";
            m_RawIQDataTrace.FormatProvider = null;
            m_RawIQDataTrace.SaveRecallType = RecallType.StateAndData;

            //
            // PVT_RfEnvelopeTrace
            //
            m_RfEnvelopeTrace.Key = NameStringTrace.RfEnvelopeTrace;
            m_RfEnvelopeTrace.CustomerVisible = true;
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.DisplayName = "";
            m_RfEnvelopeTrace.FormatProvider = null;
            //
            // PVT_RfEnvTraceLength
            //
            m_RfEnvTraceLength.Key = NameStringTrace.RfEnvTraceLength;
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = RecallType.StateAndData;
            //
            // PVT_MaxHoldTrace
            //
            m_MaxTrace.Key = NameStringTrace.MaxHoldTrace;
            m_MaxTrace.CustomerVisible = true;
            m_MaxTrace.DisabledErrorMessage = "";
            m_MaxTrace.DisplayName = "";
            m_MaxTrace.FormatProvider = null;
            //
            // PVT_MinHoldTrace
            //
            m_MinTrace.Key = NameStringTrace.MinHoldTrace;
            m_MinTrace.CustomerVisible = true;
            m_MinTrace.DisabledErrorMessage = "";
            m_MinTrace.DisplayName = "";
            m_MinTrace.FormatProvider = null;
            //
            // PVT_UpperLimitMaskTrace
            //
            m_UpperLimitMaskTrace.Key = NameStringTrace.UpperLimitMaskTrace;
            m_UpperLimitMaskTrace.CustomerVisible = true;
            m_UpperLimitMaskTrace.DisabledErrorMessage = "";
            m_UpperLimitMaskTrace.DisplayName = "";
            m_UpperLimitMaskTrace.FormatProvider = null;
            //
            // PVT_LowerLimitMaskTrace
            //
            m_LowerLimitMaskTrace.Key = NameStringTrace.LowerLimitMaskTrace;
            m_LowerLimitMaskTrace.CustomerVisible = true;
            m_LowerLimitMaskTrace.DisabledErrorMessage = "";
            m_LowerLimitMaskTrace.DisplayName = "";
            m_LowerLimitMaskTrace.FormatProvider = null;
            //
            // PVT_BurstIndexTrace
            //
            m_BurstIndexTrace.Size = 1;
            m_BurstIndexTrace.Key = NameStringTrace.BurstIndexTrace;
            m_BurstIndexTrace.DefaultValue = 0;
            m_BurstIndexTrace.CustomerVisible = true;
            m_BurstIndexTrace.DisabledErrorMessage = "";
            m_BurstIndexTrace.SaveRecallType = RecallType.StateAndData;
            //
            // PVT_RegionIndexTrace
            //
            m_RegionIndexTrace.Size = 1;
            m_RegionIndexTrace.Key = NameStringTrace.RegionIndexTrace;
            m_RegionIndexTrace.DefaultValue = 0;
            m_RegionIndexTrace.CustomerVisible = true;
            m_RegionIndexTrace.DisabledErrorMessage = "";
            m_RegionIndexTrace.SaveRecallType = RecallType.StateAndData;

            if (m_MeasMode != MeasMode.WiMAXOFDMA)
            {
                //
                // PVT_SelectedRfEnvelopeTrace
                //
                if ((m_MeasMode == MeasMode.TDMA) || (m_MeasMode == MeasMode.WCDMA))
                {
                    m_SelectedRfEnvelopeTrace.Key = NameStringTrace.SelectedRfEnvelopeTrace;
                    m_SelectedRfEnvelopeTrace.CustomerVisible = true;
                    m_SelectedRfEnvelopeTrace.DisabledErrorMessage = "";
                    m_SelectedRfEnvelopeTrace.DisplayName = "";
                    m_SelectedRfEnvelopeTrace.FormatProvider = null;
                    //
                    // PVT_SelectedMaxHoldTrace
                    //
                    m_SelectedMaxTrace.Key = NameStringTrace.SelectedMaxHoldTrace;
                    m_SelectedMaxTrace.CustomerVisible = true;
                    m_SelectedMaxTrace.DisabledErrorMessage = "";
                    m_SelectedMaxTrace.DisplayName = "";
                    m_SelectedMaxTrace.FormatProvider = null;
                    //
                    // PVT_SelectedMinHoldTrace
                    //
                    m_SelectedMinTrace.Key = NameStringTrace.SelectedMinHoldTrace;
                    m_SelectedMinTrace.CustomerVisible = true;
                    m_SelectedMinTrace.DisabledErrorMessage = "";
                    m_SelectedMinTrace.DisplayName = "";
                    m_SelectedMinTrace.FormatProvider = null;
                    //
                    // PVT_SelectedUpperLimitMaskTrace
                    //
                    m_SelectedUpperLimitMaskTrace.Key = NameStringTrace.SelectedUpperLimitMaskTrace;
                    m_SelectedUpperLimitMaskTrace.CustomerVisible = true;
                    m_SelectedUpperLimitMaskTrace.DisabledErrorMessage = "";
                    m_SelectedUpperLimitMaskTrace.DisplayName = "";
                    m_SelectedUpperLimitMaskTrace.FormatProvider = null;
                    //
                    // PVT_SelectedLowerLimitMaskTrace
                    //
                    m_SelectedLowerLimitMaskTrace.Key = NameStringTrace.SelectedLowerLimitMaskTrace;
                    m_SelectedLowerLimitMaskTrace.CustomerVisible = true;
                    m_SelectedLowerLimitMaskTrace.DisabledErrorMessage = "";
                    m_SelectedLowerLimitMaskTrace.DisplayName = "";
                    m_SelectedLowerLimitMaskTrace.FormatProvider = null;

                }
            }
            else
            {
                m_EnableStateTrace.Key = NameStringTrace.EnableStateTrace;
                m_EnableStateTrace.CustomerVisible = true;
                m_EnableStateTrace.DefaultValue = false;
                m_EnableStateTrace.DisabledErrorMessage = "";
                m_EnableStateTrace.SaveRecallType = RecallType.StateAndData;
                m_EnableStateTrace.Size = 12;
                //
                // PVT_AvgPwrAbsTrace
                //
                m_AvgPwrAbsTrace.Key = NameStringTrace.AvgPwrAbsTrace;
                m_AvgPwrAbsTrace.CustomerVisible = true;
                m_AvgPwrAbsTrace.DisabledErrorMessage = "";
                m_AvgPwrAbsTrace.DisplayName = "";
                m_AvgPwrAbsTrace.FormatProvider = null;
                m_AvgPwrAbsTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_AvgPwrRelTrace
                //
                m_AvgPwrRelTrace.Key = NameStringTrace.AvgPwrRelTrace;
                m_AvgPwrRelTrace.CustomerVisible = true;
                m_AvgPwrRelTrace.DisabledErrorMessage = "";
                m_AvgPwrRelTrace.DisplayName = "";
                m_AvgPwrRelTrace.FormatProvider = null;
                m_AvgPwrRelTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_MaxPkPwrAbsTrace
                //
                m_MaxPkPwrAbsTrace.Key = NameStringTrace.MaxPkPwrAbsTrace;
                m_MaxPkPwrAbsTrace.CustomerVisible = true;
                m_MaxPkPwrAbsTrace.DisabledErrorMessage = "";
                m_MaxPkPwrAbsTrace.DisplayName = "";
                m_MaxPkPwrAbsTrace.FormatProvider = null;
                m_MaxPkPwrAbsTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_MaxPkPwrRelTrace
                //
                m_MaxPkPwrRelTrace.Key = NameStringTrace.MaxPkPwrRelTrace;
                m_MaxPkPwrRelTrace.CustomerVisible = true;
                m_MaxPkPwrRelTrace.DisabledErrorMessage = "";
                m_MaxPkPwrRelTrace.DisplayName = "";
                m_MaxPkPwrRelTrace.FormatProvider = null;
                m_MaxPkPwrRelTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_MinPkPwrAbsTrace
                //
                m_MinPkPwrAbsTrace.Key = NameStringTrace.MinPkPwrAbsTrace;
                m_MinPkPwrAbsTrace.CustomerVisible = true;
                m_MinPkPwrAbsTrace.DisabledErrorMessage = "";
                m_MinPkPwrAbsTrace.DisplayName = "";
                m_MinPkPwrAbsTrace.FormatProvider = null;
                m_MinPkPwrAbsTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_MinPkPwrRelTrace
                //
                m_MinPkPwrRelTrace.Key = NameStringTrace.MinPkPwrRelTrace;
                m_MinPkPwrRelTrace.CustomerVisible = true;
                m_MinPkPwrRelTrace.DisabledErrorMessage = "";
                m_MinPkPwrRelTrace.DisplayName = "";
                m_MinPkPwrRelTrace.FormatProvider = null;
                m_MinPkPwrRelTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_RelToUpperLimitTrace
                //
                m_RelToUpperLimitTrace.Key = NameStringTrace.RelToUpperLimitTrace;
                m_RelToUpperLimitTrace.CustomerVisible = true;
                m_RelToUpperLimitTrace.DisabledErrorMessage = "";
                m_RelToUpperLimitTrace.DisplayName = "";
                m_RelToUpperLimitTrace.FormatProvider = null;
                m_RelToUpperLimitTrace.SaveRecallType = RecallType.StateAndData;
                //
                // PVT_RelToLowerLimitTrace
                //
                m_RelToLowerLimitTrace.Key = NameStringTrace.RelToLowerLimitTrace;
                m_RelToLowerLimitTrace.CustomerVisible = true;
                m_RelToLowerLimitTrace.DisabledErrorMessage = "";
                m_RelToLowerLimitTrace.DisplayName = "";
                m_RelToLowerLimitTrace.FormatProvider = null;
                m_RelToLowerLimitTrace.SaveRecallType = RecallType.StateAndData;
            }

            //
            // PVT_SlotIndexTrace
            //
            m_SlotIndexTrace = new IntParameterArray();
            m_SlotIndexTrace.Size = 1;
            m_SlotIndexTrace.Key = NameStringTrace.SlotIndexTrace;
            m_SlotIndexTrace.DefaultValue = 0;
            m_SlotIndexTrace.CustomerVisible = true;
            m_SlotIndexTrace.DisabledErrorMessage = "";
            m_SlotIndexTrace.SaveRecallType = RecallType.StateAndData;
            //
            // PVT_SlotWidth
            //
            m_SlotWidthTrace = new SAListParameter<double>();
            m_SlotWidthTrace.Key = NameStringTrace.SlotWidth;
            m_SlotWidthTrace.CustomerVisible = true;
            m_SlotWidthTrace.DisabledErrorMessage = "";
            m_SlotWidthTrace.DisplayName = "";
            m_SlotWidthTrace.FormatProvider = null;
            m_SlotWidthTrace.SaveRecallType = RecallType.StateAndData;
        }
        #endregion

        #region Private Members
        private MeasMode m_MeasMode;

        /// <summary>
        /// This array owns the trace storage; the float trace fields below are its elements, so
        /// setting a key through a field changes that slot.
        /// </summary>
        private SAListParameterArray<float> m_TraceList;
        private SAListParameter<float> m_RawIQDataTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_MaxTrace;
        private SAListParameter<float> m_MinTrace;
        private SAListParameter<float> m_UpperLimitMaskTrace;
        private SAListParameter<float> m_LowerLimitMaskTrace;
        /// <summary>
        /// These five stay null unless the mode is TDMA or WCDMA.
        /// </summary>
        private SAListParameter<float> m_SelectedRfEnvelopeTrace;
        private SAListParameter<float> m_SelectedMaxTrace;
        private SAListParameter<float> m_SelectedMinTrace;
        private SAListParameter<float> m_SelectedUpperLimitMaskTrace;
        private SAListParameter<float> m_SelectedLowerLimitMaskTrace;
       
        private IIntParameter m_RfEnvTraceLength;
        private IIntParameterArray m_BurstIndexTrace;
        private IIntParameterArray m_RegionIndexTrace;
        private IBooleanParameterArray m_EnableStateTrace;
        private SAListParameter<double> m_AvgPwrAbsTrace;
        private SAListParameter<double> m_AvgPwrRelTrace;
        private SAListParameter<double> m_MaxPkPwrAbsTrace;
        private SAListParameter<double> m_MaxPkPwrRelTrace;
        private SAListParameter<double> m_MinPkPwrAbsTrace;
        private SAListParameter<double> m_MinPkPwrRelTrace;
        private SAListParameter<double> m_RelToUpperLimitTrace;
        private SAListParameter<double> m_RelToLowerLimitTrace;
        private IIntParameterArray m_SlotIndexTrace;
        private SAListParameter<double> m_SlotWidthTrace;
        #endregion
    }
}
