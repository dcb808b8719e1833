/*
 * Builds the IBEM marker state: five per-marker parameter arrays and seven marker search actions,
 * all created and wired in the constructor. Every array is sized to markerCount, and each element
 * is keyed by its zero-based index as a string. The function-type and band arrays are bound to
 * SCPI commands under CALCulate:IBEMissions:MARKer. The three band arrays read their values
 * through query delegates on the shared IbemMarkerDataHandler. Each action is first built with a
 * null callback. It then gets a data handler method as its callback, a SCPI command and, in the
 * last step, a named entry in DataDictionary.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;

using BriroDor.Utils;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary> Marker state factory for the IBEM measurement: marker trace, marker function,
    /// band span/left/right and the marker search actions.
    /// </summary>
    [DesignerCategory("")]
    public class AcpMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// markerCount sets the size of every array built here, and a count of zero leaves all the
        /// per-element loops empty. dataHandler is the single source of the band query delegates
        /// and of every action callback, so it must be fully usable when this constructor runs. The
        /// base class gets the same mode name as the local string, and MarkerTrace.RfSpectrum as
        /// the marker trace.
        /// </summary>
        public AcpMarkerParamsStateFactory(
            int markerCount,
            IbemMarkerDataHandler dataHandler)
            : base("IBEMissions", markerCount, typeof(ExtendedDoubleParameterArray),
            typeof(ExtendedDoubleParameterArray), MarkerTrace.RfSpectrum, dataHandler)
        {

            //IBEM Mode Name
            String strIbemMode = "IBEMissions";

            // The trace selection per marker is held as a plain int, so enum values are cast to
            // int for the default and for the upper limit.
            m_markerIntTraceArray = new IntParameterArray();
            m_markerIntTraceArray.Key = IbemNames.MarkerIntTraceArray;
            m_markerIntTraceArray.Size = markerCount;
            m_markerIntTraceArray.DefaultValue = (int)MarkerTrace.RfSpectrum;
            m_markerIntTraceArray.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // Each element is limited to 1 through (int)MarkerTrace.SpectrogramDisplay. Step and
            // knob both move one value at a time, and an element's key is its index, so the keys
            // are "0", "1" and so on.
            for (int i = 0; i < markerCount; ++i)
            {
                m_markerIntTraceArray[i].Key = i.ToString();
                m_markerIntTraceArray[i].DefaultValue = (int)MarkerTrace.RfSpectrum;
                m_markerIntTraceArray[i].MaxValue = (int)MarkerTrace.SpectrogramDisplay;
                m_markerIntTraceArray[i].MinValue = 1;
                m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // The enum array starts with every marker's function set to Off. The first argument to
            // EasyCreateEnumParameterArray gives the same default that is also set just below.
            m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
            m_markerFuncTypeArray.Key = IbemNames.MarkerFunctionType;
            m_markerFuncTypeArray.Size = markerCount;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = StateSaveRecall.StateSaveUserPref;
            // The command string joins the mode name with the MARKER_NUM placeholder from
            // IbemMarkerDataHandler, giving "CALCulate:IBEMissions:MARKer<" + MARKER_NUM +
            // ">:FUNCtion". The band commands below follow the same pattern.
            SetScpiCommand(m_markerFuncTypeArray, "CALCulate:" + strIbemMode + ":MARKer<" + IbemMarkerDataHandler.MARKER_NUM + ">:FUNCtion", false);

            for (int i = 0; i < markerCount; ++i)
            {
                m_markerFuncTypeArray[i].Key = i.ToString();
            }

            // Band span values are supplied by dataHandler.GetBandSpan through a
            // DoubleParameterArrayQuery, so reads of this array go through the handler.
            m_bandSpanArray = new ExtendedFrequencyParameterArray(
                               new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
            m_bandSpanArray.Key = IbemNames.MarkerBandSpan;
            m_bandSpanArray.Size = markerCount;
            m_bandSpanArray.SaveRecallType = StateSaveRecall.StateSaveUserPref;
            SetScpiCommand(m_bandSpanArray, "CALCulate:" + strIbemMode + ":MARKer<" + IbemMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:SPAN", false);

            // Each span element accepts 100 kHz to 81 MHz and defaults to 1 MHz. NaN is allowed
            // and reentrant calls are permitted. The RPG knob uses 160 ticks per revolution.
            for (int i = 0; i < markerCount; ++i)
            {
                m_bandSpanArray[i].Key = i.ToString();
                m_bandSpanArray[i].DisplayName = "Band Span";
                m_bandSpanArray[i].FormatString = "{0:A8}Hz";
                m_bandSpanArray[i].NanAllowed = true;
                m_bandSpanArray[i].AllowReentrantCalls = true;
                m_bandSpanArray[i].DefaultValue = 1000000.0;
                m_bandSpanArray[i].MaxValue = 81000000;
                m_bandSpanArray[i].MinValue = 100000;
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }
            // Band right has no practical range limit, because it runs from Double.MinValue to
            // Double.MaxValue. Its default is 2402500000 Hz, which is 1 MHz above the band-left
            // default of 2401500000 Hz. That gap equals the default band span: 2402.5 MHz - 2401.5
            // MHz = 1 MHz.
            m_bandRightArray = new ExtendedFrequencyParameterArray(
                new DoubleParameterArrayQuery(dataHandler.GetBandRight));
            m_bandRightArray.Key = IbemNames.MarkerBandRight;
            m_bandRightArray.Size = markerCount;
            m_bandRightArray.SaveRecallType = StateSaveRecall.StateSaveUserPref;
            SetScpiCommand(m_bandRightArray, "CALCulate:" + strIbemMode + ":MARKer<" + IbemMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:RIGHt", false);

            for (int i = 0; i < markerCount; ++i)
            {
                m_bandRightArray[i].Key = i.ToString();
                m_bandRightArray[i].DisplayName = "Band Right";
                m_bandRightArray[i].FormatString = "{0:A8}Hz";
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                m_bandRightArray[i].DefaultValue = 2402500000.0;
                m_bandRightArray[i].MaxValue = Double.MaxValue;
                m_bandRightArray[i].MinValue = Double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }
            // Band left reads its values through dataHandler.GetBandLeft and is otherwise set up
            // like band right, with the same unlimited range and a default 1 MHz below the
            // band-right default.
            m_bandLeftArray = new ExtendedFrequencyParameterArray(
                 new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
            m_bandLeftArray.Key = IbemNames.MarkerBandLeft;
            m_bandLeftArray.Size = markerCount;
            m_bandLeftArray.SaveRecallType = StateSaveRecall.StateSaveUserPref;
            SetScpiCommand(m_bandLeftArray, "CALCulate:" + strIbemMode + ":MARKer<" + IbemMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:LEFT", false);

            for (int i = 0; i < markerCount; ++i)
            {
                m_bandLeftArray[i].Key = i.ToString();
                m_bandLeftArray[i].DisplayName = "Band Left";
                m_bandLeftArray[i].FormatString = "{0:A8}Hz";
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                m_bandLeftArray[i].DefaultValue = 2401500000.0;
                m_bandLeftArray[i].MaxValue = Double.MaxValue;
                m_bandLeftArray[i].MinValue = Double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }

            //CALCulate:IBEMissions:MARKer<>:AOFF
            m_markerAllOff = new ImmediateAction();
            // Every action starts with a null callback, which is replaced by a data handler method
            // once all seven actions exist. IsArray is false only for all-off, because it acts on
            // all markers at once rather than on one marker.
            m_markerAllOff.CallbackDelegate = null;
            m_markerAllOff.CustomerVisible = true;
            m_markerAllOff.DisabledErrorMessage = "";
            m_markerAllOff.IsArray = false;
            m_markerAllOff.MethodParameters = null;
            m_markerAllOff.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:MAXimum m = 1..
            m_markerMax = new ImmediateAction();
            m_markerMax.CallbackDelegate = null;
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // IsArray is true for the peak, next-peak, minimum and peak-to-peak searches, so each
            // of them is addressed per marker.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:MAXimum:NEXT m = 1..
            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CallbackDelegate = null;
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:MAXimum:LEFT m = 1..
            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CallbackDelegate = null;
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:MAXimum:RIGHt m = 1..
            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CallbackDelegate = null;
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:MINimum m = 1..
            m_markerMin = new ImmediateAction();
            m_markerMin.CallbackDelegate = null;
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;

            //CALCulate:IBEMissions:MARKer<m>:PTPeak m = 1..
            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CallbackDelegate = null;
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            // All-off is wired as a plain parameterless Action. The six searches that follow use
            // IbemMarkerDataHandler.PeakSearchDelegate, so the handler methods they wrap must
            // match that delegate's signature.
            m_markerAllOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            DataDictionary.Add("AllOffAction", m_markerAllOff);
            SetScpiCommand(m_markerAllOff, "CALCulate:" + strIbemMode + ":MARKer<>:AOFF");
            m_markerMax.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMax);
            // Each search is bound to its own SCPI node under the marker path: MAXimum,
            // MAXimum:NEXT, MAXimum:LEFT, MAXimum:RIGHt, MINimum and PTPeak.
            SetScpiCommand(m_markerMax, "CALCulate:" + strIbemMode + ":MARKer<12>:MAXimum");
            m_markerNextLower.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLower);
            SetScpiCommand(m_markerNextLower, "CALCulate:" + strIbemMode + ":MARKer<12>:MAXimum:NEXT");
            m_markerNextLeft.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLeft);
            SetScpiCommand(m_markerNextLeft, "CALCulate:" + strIbemMode + ":MARKer<12>:MAXimum:LEFT");
            m_markerNextRight.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextRight);
            SetScpiCommand(m_markerNextRight, "CALCulate:" + strIbemMode + ":MARKer<12>:MAXimum:RIGHt");
            m_markerMin.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMin);
            SetScpiCommand(m_markerMin, "CALCulate:" + strIbemMode + ":MARKer<12>:MINimum");
            m_markerPkToPk.CallbackDelegate = new IbemMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerPkToPk);
            SetScpiCommand(m_markerPkToPk, "CALCulate:" + strIbemMode + ":MARKer<12>:PTPeak");
            // The dictionary keys do not repeat the SCPI node names. For example, the MAXimum:NEXT
            // action (m_markerNextLower) is registered as "NextPeakAction", and PTPeak is
            // registered as "PeakToPeakAction".
            DataDictionary.Add("PeakSearchAction", m_markerMax);
            DataDictionary.Add("NextPeakAction", m_markerNextLower);
            DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);
            DataDictionary.Add("NextPeakRightAction", m_markerNextRight);
            DataDictionary.Add("MinSearchAction", m_markerMin);
            DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);
        }

        #region instance variables


        /// <summary>
        /// These array references are assigned once in the constructor. Nothing shown reads them
        /// afterward.
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;
        private IEnumParameterArray m_markerFuncTypeArray;
		private ExtendedFrequencyParameterArray m_bandSpanArray;
        private ExtendedFrequencyParameterArray m_bandRightArray;
        private ExtendedFrequencyParameterArray m_bandLeftArray;

        // imemediate Actions for marker searches
        protected ImmediateAction m_markerAllOff;
        /// <summary>
        /// The search actions are protected, so derived factories can reach the same action objects
        /// that were registered in DataDictionary.
        /// </summary>
        protected ImmediateAction m_markerMax;
        protected ImmediateAction m_markerNextLower;
        protected ImmediateAction m_markerNextLeft;
        protected ImmediateAction m_markerNextRight;
        protected ImmediateAction m_markerPkToPk;
        protected ImmediateAction m_markerMin;
        #endregion instance variables		

    }
}
