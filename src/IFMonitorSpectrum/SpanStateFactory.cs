/*
 * Creates the Span frequency parameter (1 kHz to 10 MHz, default 1 MHz), whose knob steps, arrow
 * steps and typed entries are snapped to MonSpecTables.SpanTable. It also registers the span SCPI
 * command and a PREVious action that restores the prior span.
 */
using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    [DesignerCategory("")]
    public class SpanStateFactory : StateFactoryBase
    {

        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;

        

        // Actual frame related data items 
        /// Span
        private IFrequencyParameter m_span;
        ///  Previous Span
        private ImmediateAction m_lastSpan;

        /// <summary>
        /// InitializeDataObjects must run before SetSCPIs, because the SCPI registration uses
        /// m_span.
        /// </summary>
        public SpanStateFactory(IDataDictionary data,
                                   MonitorSpectrumMeasurement meas)
        {
            
            m_data = data;
            m_meas = meas;
            InitializeDataObjects();
            SetSCPIs();
            
        }

        private void InitializeDataObjects()
        {
            // Define list of values available to SCPI command
            ExplicitSequence<double> cenFreqTable = new ExplicitSequence<double>(MonSpecTables.SpanTable);
            // Typed span entries are quantized to the values in the span table.
            ExplicitSequenceProvider<double> cenFreqTableProvider = new ExplicitSequenceProvider<double>(cenFreqTable);


            #region span

            m_span = new FrequencyParameter();
            m_span.Key = "Span";
            m_span.DisplayName = m_span.Key;
            m_span.MaxValue = 10e6;
            m_span.MinValue = 1e3;
            m_span.Value = m_span.DefaultValue = 1e6;
            m_span.FormatString = "{0:A2}Hz";
            // Sixteen knob ticks make one revolution, and each tick moves one table entry through
            // TableStepRpgProvider.
            m_span.RpgTicksPerRevolution = 16;
            m_span.StepProvider = new TableStepRpgProvider(m_data, MonSpecTables.SpanTable);
            m_span.RpgProvider = new TableStepRpgProvider(m_data, MonSpecTables.SpanTable);

            m_span.EntryQuantizer = cenFreqTableProvider;

            // Set up the Previous Span push button
            m_lastSpan = new ImmediateAction();
            m_lastSpan.CallbackDelegate = new Action(OnLastSpanClick);

            // Invoking this SCPI command calls OnLastSpanClick; the action carries no parameter.
            m_meas.ScpiExtender.SetImmediateActionCommand(m_lastSpan,
                "[:SENSe]:MONitor:FREQuency:SPAN:PREVious");
            #endregion
        }

        private void SetSCPIs()
        {
            #region span

            SetScpiCommand(m_span, "[:SENSe]:MONitor:FREQuency:SPAN");

            #endregion
        }


        ///@brief Calls the Previous Span measurment    
        private void OnLastSpanClick()
        {
            // Looks up "Span" in the data dictionary rather than using m_span. If the lookup
            // returns null, nothing changes.
            IFrequencyParameter span = m_data.SafeGet<IFrequencyParameter>("Span");
            if (span != null)
                span.Value = span.PreviousValue;
        }
    }
}
