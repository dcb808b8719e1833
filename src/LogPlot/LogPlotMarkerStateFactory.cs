/*
 * Builds the log-plot measurement's per-marker parameters on top of the common marker factory:
 * trace assignment, a marker table switch, delta marker scale, marker function, RMS noise mode,
 * and band span, left and right frequency arrays. Each parameter gets a key, a size, a default, a
 * save/recall scope and a SCPI command pattern registered through SetScpiCommand. Some enum
 * choices, and the delta scale SCPI command, are added only when
 * PhaseNoiseLicenseUtils.IsOptionAFPLicensed is true at construction time. The three band arrays
 * get their values from query delegates on the data handler that is passed in. All the work
 * happens in the constructor, in the order the fields are built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    #region MarkerStateFactory
    /// <summary>
    /// Dynamic creation of LogPlot Marker related parameters.
    /// </summary>
    [DesignerCategory("")]
    public class LogPlotMarkerStateFactory : CommonMarkerStateFactory
    {
        #region Parameters

        // LogPlot Trace Assignments
        IIntParameterArray m_logPlotMarkerTraceArray;
        
        // Marker Table
        IBooleanParameter m_markerTable;

        // Delta Marker Scale 
        IEnumParameterArray m_deltaMarkerScale;

        // Marker Function
        IEnumParameterArray m_markerFuncTypeArray;

        // Marker RMS Noise Mode
        IEnumParameterArray m_markerRmsNoiseTypeArray;

        // BandSpan array
        IFrequencyParameterArray m_bandSpanArray;

        // BandLeft array
        IFrequencyParameterArray m_bandLeftArray;

        // BandRight array
        IFrequencyParameterArray m_bandRightArray;
        
        #endregion

        /// <summary>
        /// Passes the "LPLot" prefix, the marker count, the extended double and frequency array
        /// types, Trace2 as the default trace and the data handler to the base class; the same
        /// handler supplies the band queries below, so it must not be null.
        /// </summary>
        public LogPlotMarkerStateFactory(int markerCount, LogPlotMarkerDataHandler dataHandler)
            : base ("LPLot",
            markerCount,
            typeof(ExtendedDoubleParameterArray),
            typeof(ExtendedFrequencyParameterArray),
            MarkerTraceEnum.Trace2, dataHandler)
        {   
            // One trace assignment per marker, defaulting to Trace2 like the base class and saved
            // with the measurement's local state.
            m_logPlotMarkerTraceArray = new IntParameterArray();
            m_logPlotMarkerTraceArray.Key = NameStrings.LogPlotMarkerTrace;
            m_logPlotMarkerTraceArray.Size = markerCount;
            m_logPlotMarkerTraceArray.DefaultValue = (int)MarkerTraceEnum.Trace2;
            m_logPlotMarkerTraceArray.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            for (int i = 0; i < markerCount; i++)
            {
                // Elements are keyed by their index as a string ("0", "1", ...), and each one is
                // limited to Trace1..Trace3 with steps of one trace per key press or knob tick.
                m_logPlotMarkerTraceArray[i].Key = i.ToString();
                m_logPlotMarkerTraceArray[i].MaxValue = (int)MarkerTraceEnum.Trace3;
                m_logPlotMarkerTraceArray[i].MinValue = (int)MarkerTraceEnum.Trace1;
                m_logPlotMarkerTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                m_logPlotMarkerTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
            }
            // Removes the base class's trace array from the SCPI table, so that the TRACe command
            // below is answered by this narrower log-plot array.
            ScpiTable.Remove(m_markerTraceArray);
            // The marker count is written inside the angle brackets, so a count of 12 gives
            // "CALCulate:LPLot:MARKer<12>:TRACe".
            SetScpiCommand(m_logPlotMarkerTraceArray, "CALCulate:LPLot:MARKer<" + markerCount.ToString() + ">:TRACe", false);
            
            m_markerTable = new BooleanParameter();
            m_markerTable.Key = NameStrings.MarkerTable;
            m_markerTable.DefaultValue = false;
            m_markerTable.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            // A single boolean shared by all markers rather than a per-marker array, with empty
            // brackets in its command.
            SetScpiCommand(m_markerTable, ":CALCulate:LPLot:MARKer<>:TABLe[:STATe]");
            
            // The delta scale, function, RMS noise and band arrays below are all sized to this
            // fixed 12, not to markerCount.
            const int deltaMarkerNumber = 12;
            m_deltaMarkerScale = EnumParameterArray<DeltaMarkerScale>.EasyCreateEnumParameterArray(DeltaMarkerScale.Absolute, true);
            m_deltaMarkerScale.Key = NameStrings.DeltaMarkerScale;
            m_deltaMarkerScale.Size = deltaMarkerNumber;
            m_deltaMarkerScale.DefaultValue = DeltaMarkerScale.Absolute;
            m_deltaMarkerScale.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            // The array is built in every case, but it can be set over SCPI only when the option
            // is licensed.
            if (PhaseNoiseUtils.PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                SetScpiCommand(m_deltaMarkerScale, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber + ">:DELTa:SCALe", false);
            }

            // Lists the selectable function members with their SCPI and display names; Average is
            // added only under the license, so the array built from this table offers three or
            // four members.
            EnumMemberInfoHashtable markerFuncMemberInfoHashTable = new EnumMemberInfoHashtable();
            markerFuncMemberInfoHashTable.Add(new EnumMemberInfo( MarkerFunctionType.RMSNoise, "RMSNoise", "RMSNoise", true, true));
            markerFuncMemberInfoHashTable.Add(new EnumMemberInfo(MarkerFunctionType.ResidualFM, "RFM", "RFM", true, true));
            markerFuncMemberInfoHashTable.Add(new EnumMemberInfo(MarkerFunctionType.Off, "OFF", "OFF", true, true));
            if (PhaseNoiseUtils.PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                markerFuncMemberInfoHashTable.Add(new EnumMemberInfo(MarkerFunctionType.Average, "AVERage", "AVERage", true, true));
            }
            m_markerFuncTypeArray = new EnumParameterArray<MarkerFunctionType>(markerFuncMemberInfoHashTable, true);

            m_markerFuncTypeArray.Key = NameStrings.MarkerFunctionType;
            m_markerFuncTypeArray.Size = deltaMarkerNumber;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            SetScpiCommand(m_markerFuncTypeArray, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber.ToString() + ">:FUNCtion", false);

            // Phase noise readout units for the RMS noise function; dBc is offered only under the
            // same license check.
            EnumMemberInfoHashtable markerRmsNoiseMemberInfoHashTable = new EnumMemberInfoHashtable();
            markerRmsNoiseMemberInfoHashTable.Add(new EnumMemberInfo( MarkerRmsNoiseType.Degree, "DEGRee", "DEGRee", true, true));
            markerRmsNoiseMemberInfoHashTable.Add(new EnumMemberInfo(MarkerRmsNoiseType.Radian, "RADian", "RADian", true, true));
            markerRmsNoiseMemberInfoHashTable.Add(new EnumMemberInfo(MarkerRmsNoiseType.Jitter, "JITTer", "JITTer", true, true));
            if (PhaseNoiseUtils.PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                markerRmsNoiseMemberInfoHashTable.Add(new EnumMemberInfo(MarkerRmsNoiseType.dBc, "DBC", "DBC", true, true));
            }

            m_markerRmsNoiseTypeArray = new EnumParameterArray<MarkerRmsNoiseType>(markerRmsNoiseMemberInfoHashTable, true);
            m_markerRmsNoiseTypeArray.Key = NameStrings.MarkerRmsNoiseType;
            m_markerRmsNoiseTypeArray.Size = deltaMarkerNumber;
            m_markerRmsNoiseTypeArray.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            SetScpiCommand(m_markerRmsNoiseTypeArray, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber.ToString() + ">:RMSNoise:MODE", false);

            // Band span values are read through dataHandler.GetBandSpan, so each read asks the
            // handler rather than returning a stored number.
            m_bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
            m_bandSpanArray.Key = NameStrings.MarkerBandSpan; 
            m_bandSpanArray.Size = deltaMarkerNumber;
            m_bandSpanArray.SaveRecallType = (int)SaveRecallTypeEnum.MeasLocal;
            SetScpiCommand(m_bandSpanArray, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber + ">:BAND:SPAN");
            // Each element allows NaN and starts as NaN, uses the full double range, shows two
            // fixed digits with an A11 format and uses 160 knob ticks per revolution.
            for (int i = 0; i < deltaMarkerNumber; i++)
            {
                m_bandSpanArray[i].Key = Convert.ToString(i);
                m_bandSpanArray[i].DisplayName = "Band Span";
                m_bandSpanArray[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
                m_bandSpanArray[i].FormatString = "{0:A11}Hz";
                m_bandSpanArray[i].NanAllowed = true;
                m_bandSpanArray[i].AllowReentrantCalls = true;
                m_bandSpanArray[i].DefaultValue = Double.NaN;
                m_bandSpanArray[i].MaxValue = Double.MaxValue;
                m_bandSpanArray[i].MinValue = Double.MinValue;
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }

            // Band right and band left use save/recall type None, unlike band span, which is
            // MeasLocal.
            m_bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
            m_bandRightArray.Key = NameStrings.MarkerBandRight;
            m_bandRightArray.Size = deltaMarkerNumber;
            m_bandRightArray.SaveRecallType = (int)SaveRecallTypeEnum.None;
            SetScpiCommand(m_bandRightArray, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber + ">:BAND:RIGHt");
            for (int i = 0; i < deltaMarkerNumber; i++)
            {
                m_bandRightArray[i].Key = Convert.ToString(i);
                m_bandRightArray[i].DisplayName = "Band Right";
                m_bandRightArray[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
                m_bandRightArray[i].FormatString = "{0:A3}Hz";
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                m_bandRightArray[i].DefaultValue = Double.NaN;
                m_bandRightArray[i].MaxValue = Double.MaxValue;
                m_bandRightArray[i].MinValue = Double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

            m_bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
            m_bandLeftArray.Key = NameStrings.MarkerBandLeft;
            m_bandLeftArray.Size = deltaMarkerNumber;
            m_bandLeftArray.SaveRecallType = (int)SaveRecallTypeEnum.None;
            SetScpiCommand(m_bandLeftArray, "CALCulate:LPLot:MARKer<" + deltaMarkerNumber + ">:BAND:LEFT");
            for (int i = 0; i < deltaMarkerNumber; i++)
            {
                m_bandLeftArray[i].Key = Convert.ToString(i);
                m_bandLeftArray[i].DisplayName = "Band Left";
                m_bandLeftArray[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
                m_bandLeftArray[i].FormatString = "{0:A3}Hz";
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                m_bandLeftArray[i].DefaultValue = Double.NaN;
                m_bandLeftArray[i].MaxValue = Double.MaxValue;
                m_bandLeftArray[i].MinValue = Double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }
                       
            // Shows marker Y readouts with two decimals; the loop runs to 12, so the base class's
            // Y array must hold at least 12 elements.
            for (int i = 0; i < deltaMarkerNumber; i++)
            {
                m_markerYArray[i].FormatString = "{0:F2}";
            }
 
        }
    }	
	
	#endregion
}
