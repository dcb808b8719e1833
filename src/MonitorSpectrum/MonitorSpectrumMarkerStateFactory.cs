/*
 * Extends the common marker state for the "MONitor" SCPI subtree with per-marker trace numbers,
 * marker function types and three band-limit arrays (span, right and left). Each array holds
 * markerCount elements, is saved in the instrument state file and is bound to a
 * CALCulate:MONitor:MARKer command. The band arrays get their query values from the supplied data
 * handler's GetBandSpan, GetBandRight and GetBandLeft methods.
 */
using System;
using System.ComponentModel;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.MonitorSpectrum;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpectrumMarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Passes Trace1 as the default trace, along with the extended double and frequency array
        /// types the base uses for its marker arrays.
        /// </summary>
        public MonitorSpectrumMarkerStateFactory(int markerCount, MonitorSpectrumMarkerDataHandler dataHandler)
            : base("MONitor", markerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraceEnum.Trace1, dataHandler)
        {

            

            // Trace selection is held as an integer per marker, with a default of 1.
            m_markerIntTraceArray = new IntParameterArray();
            m_markerIntTraceArray.Key = NameStrings.MarkerIntTraceArray;
            m_markerIntTraceArray.Size = markerCount;
            m_markerIntTraceArray.DefaultValue = 1;
            m_markerIntTraceArray.SaveRecallType = StateInfoType.InstrStateFile;
            // Element keys come from GetMarkerParamElementKey(i), the same scheme the other marker
            // arrays below use.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerIntTraceArray[i].Key = GetMarkerParamElementKey(i);
                m_markerIntTraceArray[i].DefaultValue = 1;
                // Limits each marker's trace to 1 through MonitorSpecMeasurement.TRACE_NUM, with
                // knob and step moves of one trace at a time.
                m_markerIntTraceArray[i].MaxValue = MonitorSpecMeasurement.TRACE_NUM;
                m_markerIntTraceArray[i].MinValue = 1;
                m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Drops the base marker trace array from the SCPI table before the integer array is
            // bound to the TRACe command, so that command is registered for the integer array.
            ScpiTable.Remove(m_markerTraceArray);
            SetScpiCommand(m_markerIntTraceArray, "CALCulate:MONitor:MARKer<12>:TRACe", false);
            

            // Every marker's function starts Off.
            m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
            m_markerFuncTypeArray.Key = NameStrings.MarkerFunctionType;
            m_markerFuncTypeArray.Size = markerCount;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = StateInfoType.InstrStateFile;
            SetScpiCommand(m_markerFuncTypeArray, "CALCulate:MONitor:MARKer<12>:FUNCtion", false);
            for (int i = 0; i < markerCount; i++)
                m_markerFuncTypeArray[i].Key = GetMarkerParamElementKey(i);

            // Built with a query delegate bound to dataHandler.GetBandSpan, so the array's values
            // come through the data handler.
            m_bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
            m_bandSpanArray.Key = NameStrings.MarkerBandSpan;
            m_bandSpanArray.Size = markerCount;
            m_bandSpanArray.SaveRecallType = StateInfoType.InstrStateFile;
            SetScpiCommand(m_bandSpanArray, "CALCulate:MONitor:MARKer<12>:FUNCtion:BAND:SPAN", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandSpanArray[i].Key = GetMarkerParamElementKey(i);
                m_bandSpanArray[i].DisplayName = "Band Span";
                
                m_bandSpanArray[i].FormatString = "{0:A8}Hz";
                // NaN defaults are permitted, and the limits cover the whole double range, so the
                // parameter itself clamps no value.
                m_bandSpanArray[i].NanAllowed = true;
                m_bandSpanArray[i].AllowReentrantCalls = true;
                m_bandSpanArray[i].DefaultValue = double.NaN;
                m_bandSpanArray[i].MaxValue = double.MaxValue;
                m_bandSpanArray[i].MinValue = double.MinValue;
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }

            // Same setup as the band span, with values from dataHandler.GetBandRight.
            m_bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
            m_bandRightArray.Key = NameStrings.MarkerBandRight;
            m_bandRightArray.Size = markerCount;
            m_bandRightArray.SaveRecallType = StateInfoType.InstrStateFile;
            SetScpiCommand(m_bandRightArray, "CALCulate:MONitor:MARKer<12>:FUNCtion:BAND:RIGHt", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandRightArray[i].Key = GetMarkerParamElementKey(i);
                m_bandRightArray[i].DisplayName = "Band Right";
                m_bandRightArray[i].FormatString = "{0:A8}Hz";
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                m_bandRightArray[i].DefaultValue = double.NaN;
                m_bandRightArray[i].MaxValue = double.MaxValue;
                m_bandRightArray[i].MinValue = double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

            // Same setup again for the left band edge, with values from dataHandler.GetBandLeft.
            m_bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
            m_bandLeftArray.Key = NameStrings.MarkerBandLeft;
            m_bandLeftArray.Size = markerCount;
            m_bandLeftArray.SaveRecallType = StateInfoType.InstrStateFile;
            SetScpiCommand(m_bandLeftArray, "CALCulate:MONitor:MARKer<12>:FUNCtion:BAND:LEFT", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandLeftArray[i].Key = GetMarkerParamElementKey(i);
                m_bandLeftArray[i].DisplayName = "Band Left";
                m_bandLeftArray[i].FormatString = "{0:A8}Hz";
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                m_bandLeftArray[i].DefaultValue = double.NaN;
                m_bandLeftArray[i].MaxValue = double.MaxValue;
                m_bandLeftArray[i].MinValue = double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }
        }


        /// <summary>
        /// These fields hold the arrays built in the constructor; m_markerIntTraceArray takes the
        /// place of the base trace array for SCPI.
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;
        private IEnumParameterArray<MarkerFunctionType> m_markerFuncTypeArray;
        private ExtendedFrequencyParameterArray m_bandSpanArray;
        private ExtendedFrequencyParameterArray m_bandRightArray;
        private ExtendedFrequencyParameterArray m_bandLeftArray;
    }
}
