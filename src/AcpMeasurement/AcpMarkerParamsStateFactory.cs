/*
 * Builds the ACPower marker state in its constructor. It creates per-marker parameter arrays for
 * the trace number, the marker function and the band span, right and left frequencies, and
 * attaches SCPI command paths to most of them. It also creates seven immediate actions whose
 * callbacks go to the supplied AcpMarkerDataHandler. The band arrays take their values through
 * query delegates bound to that same handler, so one handler object serves both the band readbacks
 * and the search actions. The final step registers the actions in DataDictionary under string
 * keys.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Graph.DrawEngine;

#pragma warning disable 1591

namespace BriroDor.Measurements.AcpMeasurement
{
    // MEASURE FACTORY ==============================================
		
	[DesignerCategory("")]
	public class AcpMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        #region ScpiFactoryObject Variable Declarations

        /// <summary>
        /// Per-marker trace selector sized to markerCount, with each element limited to 1 through
        /// 12 and stepping by one.
        /// </summary>
        private IIntParameterArray          m_markerIntTraceArray;
        private IEnumParameterArray         m_markerFuncTypeArray;
        /// <summary>
        /// The three band arrays hold per-marker frequencies in Hz, each built around a query
        /// delegate on the data handler rather than a plain stored value.
        /// </summary>
        private ExtendedFrequencyParameterArray m_bandSpanArray;
        private ExtendedFrequencyParameterArray m_bandRightArray;
        private ExtendedFrequencyParameterArray m_bandLeftArray;

        #endregion

        #region Action Declarations
        /// <summary>
        /// Of these actions, only m_markerAllOff is set with IsArray false; the six search actions
        /// are flagged as arrays.
        /// </summary>
        protected Keysight.SA.Data.ImmediateAction	m_markerAllOff;
		protected Keysight.SA.Data.ImmediateAction	m_markerMax;
		protected Keysight.SA.Data.ImmediateAction	m_markerNextLower;
		protected Keysight.SA.Data.ImmediateAction	m_markerNextLeft;
		protected Keysight.SA.Data.ImmediateAction	m_markerNextRight;
		protected Keysight.SA.Data.ImmediateAction	m_markerPkToPk;
		protected Keysight.SA.Data.ImmediateAction	m_markerMin;
        #endregion

        #region Construct/Initialize

        /// <summary>
        /// markerCount sets the Size of every parameter array and the bound of each per-element
        /// setup loop, and it is also placed in the array SCPI paths.
        /// </summary>
        public AcpMarkerParamsStateFactory(int markerCount, AcpMarkerDataHandler dataHandler)
            : base("ACPower", markerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.RfSpectrum, dataHandler)
		{
			// Used only to build the action SCPI paths; the array paths spell out ACPower
			// directly.
			string measName = "ACPower";

			// parameter array
			this.m_markerIntTraceArray = new Keysight.SA.Data.IntParameterArray();
			this.m_markerIntTraceArray.Key = AcpNames.MarkerIntTraceArray;
			// Set before the per-element loop, which indexes 0 through markerCount-1.
			this.m_markerIntTraceArray.Size = markerCount;
			this.m_markerIntTraceArray.DefaultValue = 1;
			this.m_markerIntTraceArray.SaveRecallType = SaveRecallType.Ignore;
			for (int i = 0; i < markerCount; i++)
			{
				// Element keys are the zero-based index as text, e.g. "0" through "11" for twelve
				// markers.
				this.m_markerIntTraceArray[i].Key = i.ToString();
                this.m_markerIntTraceArray[i].DefaultValue = 1;
                this.m_markerIntTraceArray[i].MaxValue = 12;
                this.m_markerIntTraceArray[i].MinValue = 1;
				this.m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
				this.m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
			}

			// parameter array
			this.m_markerFuncTypeArray = Keysight.SA.Data.EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
			this.m_markerFuncTypeArray.Key = AcpNames.MarkerFunctionType;
			this.m_markerFuncTypeArray.Size = markerCount;
			this.m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
			this.m_markerFuncTypeArray.SaveRecallType = SaveRecallType.Ignore;
			// The marker count goes inside the angle brackets, so markerCount 12 yields
			// CALCulate:ACPower:MARKer<12>:FUNCtion; the three band commands below follow the same
			// pattern.
			this.SetScpiCommand(this.m_markerFuncTypeArray, "CALCulate:ACPower:MARKer<" + markerCount + ">:FUNCtion", false);
			for (int i = 0; i < markerCount; i++)
			{
				this.m_markerFuncTypeArray[i].Key = i.ToString();
			}

			// frequency parameter array
			this.m_bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
			// Values for this array come through the DoubleParameterArrayQuery wrapping
			// dataHandler.GetBandSpan.
			this.m_bandSpanArray.Key = AcpNames.MarkerBandSpan;
			this.m_bandSpanArray.Size = markerCount;
			this.m_bandSpanArray.SaveRecallType = SaveRecallType.Ignore;
			this.SetScpiCommand(this.m_bandSpanArray, "CALCulate:ACPower:MARKer<" + markerCount + ">:FUNCtion:BAND:SPAN", false);
			for (int i = 0; i < markerCount; i++)
			{
				this.m_bandSpanArray[i].Key = i.ToString();
				this.m_bandSpanArray[i].DisplayName = "Band Span";
				this.m_bandSpanArray[i].FormatString = "{0:A8}Hz";
				// NaN is accepted as a value in addition to the 100 kHz to 79 MHz range set below.
				this.m_bandSpanArray[i].NanAllowed = true;
				this.m_bandSpanArray[i].AllowReentrantCalls = true;
				// The 1 MHz default equals the gap between the right and left defaults, 2.4025 GHz
				// minus 2.4015 GHz.
				this.m_bandSpanArray[i].DefaultValue = 1E6;
                this.m_bandSpanArray[i].MaxValue = 79E6;
                this.m_bandSpanArray[i].MinValue = 100E3;
                this.m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }

			// frequency parameter array
			this.m_bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
			this.m_bandRightArray.Key = AcpNames.MarkerBandRight;
			this.m_bandRightArray.Size = markerCount;
			this.m_bandRightArray.SaveRecallType = SaveRecallType.Ignore;
			this.SetScpiCommand(this.m_bandRightArray, "CALCulate:ACPower:MARKer<" + markerCount + ">:FUNCtion:BAND:RIGHt", false);
			for (int i = 0; i < markerCount; i++)
			{
				this.m_bandRightArray[i].Key = i.ToString();
				this.m_bandRightArray[i].DisplayName = "Band Right";
				this.m_bandRightArray[i].FormatString = "{0:A8}Hz";
				this.m_bandRightArray[i].NanAllowed = true;
				this.m_bandRightArray[i].AllowReentrantCalls = true;
				this.m_bandRightArray[i].DefaultValue = 2.4025E9;
                // Right and left edges are bounded only by the double range, so unlike the span
                // they have no practical limit.
                this.m_bandRightArray[i].MaxValue = double.MaxValue;
                this.m_bandRightArray[i].MinValue = double.MinValue;
				this.m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

			// frequency parameter array
			this.m_bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
			this.m_bandLeftArray.Key = AcpNames.MarkerBandLeft;
			this.m_bandLeftArray.Size = markerCount;
			this.m_bandLeftArray.SaveRecallType = SaveRecallType.Ignore;
			this.SetScpiCommand(this.m_bandLeftArray, "CALCulate:ACPower:MARKer<" + markerCount + ">:FUNCtion:BAND:LEFT", false);
			for (int i = 0; i < markerCount; i++)
			{
				this.m_bandLeftArray[i].Key = i.ToString();
				this.m_bandLeftArray[i].DisplayName = "Band Left";
				this.m_bandLeftArray[i].FormatString = "{0:A8}Hz";
				this.m_bandLeftArray[i].NanAllowed = true;
				this.m_bandLeftArray[i].AllowReentrantCalls = true;
				// Sits 1 MHz below the right default, which centers the default band on 2.402 GHz.
				this.m_bandLeftArray[i].DefaultValue = 2.4015E9;
                this.m_bandLeftArray[i].MaxValue = double.MaxValue;
                this.m_bandLeftArray[i].MinValue = double.MinValue;
                this.m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }
 
            // action
			this.m_markerAllOff = new Keysight.SA.Data.ImmediateAction();
			this.m_markerMax = new Keysight.SA.Data.ImmediateAction();
			this.m_markerNextLower = new Keysight.SA.Data.ImmediateAction();
			this.m_markerNextLeft = new Keysight.SA.Data.ImmediateAction();
			this.m_markerNextRight = new Keysight.SA.Data.ImmediateAction();
			this.m_markerMin = new Keysight.SA.Data.ImmediateAction();
			this.m_markerPkToPk = new Keysight.SA.Data.ImmediateAction();


			// behaviors
			m_markerAllOff.CallbackDelegate = null;
			// Every action first gets null callbacks and parameters; the real callbacks are
			// assigned further down and overwrite these nulls, so this block has to stay before
			// that assignment.
			m_markerAllOff.CustomerVisible = true;
			m_markerAllOff.DisabledErrorMessage = "";
			// All-off is the only action not flagged as an array.
			m_markerAllOff.IsArray = false;
			m_markerAllOff.MethodParameters = null;
			m_markerAllOff.ScpiParameters = null;
			m_markerMax.CallbackDelegate = null;
			m_markerMax.CustomerVisible = true;
			m_markerMax.DisabledErrorMessage = "";
			m_markerMax.IsArray = true;
			m_markerMax.MethodParameters = null;
			m_markerMax.ScpiParameters = null;
			m_markerNextLower.CallbackDelegate = null;
			m_markerNextLower.CustomerVisible = true;
			m_markerNextLower.DisabledErrorMessage = "";
			m_markerNextLower.IsArray = true;
			m_markerNextLower.MethodParameters = null;
			m_markerNextLower.ScpiParameters = null;
			m_markerNextLeft.CallbackDelegate = null;
			m_markerNextLeft.CustomerVisible = true;
			m_markerNextLeft.DisabledErrorMessage = "";
			m_markerNextLeft.IsArray = true;
			m_markerNextLeft.MethodParameters = null;
			m_markerNextLeft.ScpiParameters = null;
			m_markerNextRight.CallbackDelegate = null;
			m_markerNextRight.CustomerVisible = true;
			m_markerNextRight.DisabledErrorMessage = "";
			m_markerNextRight.IsArray = true;
			m_markerNextRight.MethodParameters = null;
			m_markerNextRight.ScpiParameters = null;
			m_markerMin.CallbackDelegate = null;
			m_markerMin.CustomerVisible = true;
			m_markerMin.DisabledErrorMessage = "";
			m_markerMin.IsArray = true;
			m_markerMin.MethodParameters = null;
			m_markerMin.ScpiParameters = null;
			m_markerPkToPk.CallbackDelegate = null;
			m_markerPkToPk.CustomerVisible = true;
			m_markerPkToPk.DisabledErrorMessage = "";
			m_markerPkToPk.IsArray = true;
			m_markerPkToPk.MethodParameters = null;
			m_markerPkToPk.ScpiParameters = null;

				// All-off takes a parameterless System.Action, while the six search actions use
				// the handler's PeakSearchDelegate type.
				m_markerAllOff.CallbackDelegate = new System.Action(dataHandler.MarkerAllOff);
	    		SetScpiCommand(m_markerAllOff, "CALCulate:" + measName + ":MARKer<>:AOFF");
				m_markerMax.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMax);
	    		// The search action paths use a fixed <12> in the marker brackets plus the
	    		// measName prefix, whereas the all-off path uses empty brackets.
	    		SetScpiCommand(m_markerMax, "CALCulate:" + measName + ":MARKer<12>:MAXimum");
				m_markerNextLower.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLower);
	    		SetScpiCommand(m_markerNextLower, "CALCulate:" + measName + ":MARKer<12>:MAXimum:NEXT");
				m_markerNextLeft.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLeft);
	    		SetScpiCommand(m_markerNextLeft, "CALCulate:" + measName + ":MARKer<12>:MAXimum:LEFT");
				m_markerNextRight.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextRight);
	    		SetScpiCommand(m_markerNextRight, "CALCulate:" + measName + ":MARKer<12>:MAXimum:RIGHt");
				m_markerMin.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMin);
	    		SetScpiCommand(m_markerMin, "CALCulate:" + measName + ":MARKer<12>:MINimum");
				m_markerPkToPk.CallbackDelegate = new AcpMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerPkToPk);
	    		SetScpiCommand(m_markerPkToPk, "CALCulate:" + measName + ":MARKer<12>:PTPeak");
			// Each action is stored under a string key that differs from its field name; for
			// example, m_markerNextLower is stored as NextPeakAction.
			DataDictionary.Add("AllOffAction", m_markerAllOff);
			DataDictionary.Add("PeakSearchAction", m_markerMax);
			DataDictionary.Add("NextPeakAction", m_markerNextLower);
			DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);
			DataDictionary.Add("NextPeakRightAction", m_markerNextRight);
			DataDictionary.Add("MinSearchAction", m_markerMin);
			DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);
			
		}
        #endregion
    }											   
}
#pragma warning restore 1591
