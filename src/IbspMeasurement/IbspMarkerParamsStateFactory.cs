/*
 * Builds the in-band spurious marker state for a given number of markers: per-marker arrays for
 * trace index, marker function type and the band span, right and left edges, plus immediate
 * actions for all-off and peak or minimum searches. All of it is set up once in the constructor,
 * which passes the base class the group name, marker count, value array types, the RfSpectrum
 * trace and the data handler. The band arrays get their values through query delegates on that
 * same data handler, and every action's callback is a handler method, so the handler holds the
 * state behind both. The function type and band arrays and every action get a SCPI header under
 * CALCulate:IBSPurious:MARKer, and the actions are also stored in DataDictionary under fixed
 * names.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Data;
using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbspMeasurement
{
    /// <summary>
    /// Marker state factory whose only member code is the constructor; the fields below keep the
    /// created arrays and actions, and the base receives the same "IBSPurious" name that the SCPI
    /// headers use.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Prevents highlighting of designer code in Visual Studio.
    public class IbspMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        //-----------------------------------------------------------------------------------------------------------------
        #region Enum arrays

        /// <summary>
        /// settings array for which trace this marker exists on
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;

        /// <summary>
        /// settings array for marker function type
        /// </summary>
        private IEnumParameterArray m_markerFuncTypeArray;

        #endregion

        //-----------------------------------------------------------------------------------------------------------------
        #region Parameter Arrays

        private ExtendedFrequencyParameterArray m_bandSpanArray;
        /// <summary>
        /// Right band edge per marker, in Hz, with values supplied by the data handler's
        /// GetBandRight.
        /// </summary>
        private ExtendedFrequencyParameterArray m_bandRightArray;
        /// <summary>
        /// Left band edge per marker, in Hz, with values supplied by the data handler's
        /// GetBandLeft.
        /// </summary>
        private ExtendedFrequencyParameterArray m_bandLeftArray;

        #endregion

        //-----------------------------------------------------------------------------------------------------------------
        #region Actions

        protected ImmediateAction m_markerAllOff;
        /// <summary>
        /// The search actions below are per-marker (IsArray true), unlike m_markerAllOff.
        /// </summary>
        protected ImmediateAction m_markerMax;
        protected ImmediateAction m_markerNextLower;
        protected ImmediateAction m_markerNextLeft;
        protected ImmediateAction m_markerNextRight;
        protected ImmediateAction m_markerPkToPk;
        protected ImmediateAction m_markerMin;

        #endregion

        //-----------------------------------------------------------------------------------------------------------------
        #region Constructor

        public IbspMarkerParamsStateFactory(int markerCount, IbspMarkerDataHandler dataHandler)
            : base("IBSPurious", markerCount, typeof(ExtendedDoubleParameterArray),
                   typeof(ExtendedDoubleParameterArray), MarkerTrace.RfSpectrum, dataHandler)
        {
            // Prefix for every SCPI header built here; it repeats the literal passed to the base,
            // so renaming one without the other would split the SCPI subsystem name from the base
            // group name.
            string groupType = "IBSPurious";
            
            // Marker Int Trace Array Parameter
            m_markerIntTraceArray = new IntParameterArray();
            // Array-level settings; the element settings in the loop below repeat the default of
            // 1.
            m_markerIntTraceArray.Key = IBSpuriousNames.MarkerIntTraceArray;
            m_markerIntTraceArray.Size = markerCount;
            m_markerIntTraceArray.DefaultValue = 1;
            // Marked save/recallable so the chosen trace per marker is kept with instrument state.
            m_markerIntTraceArray.SaveRecallType = (int)SaveRecallType.State_SaveRecallable;

            // Element keys are the zero-based index as text, so markerCount of 4 gives keys "0" to
            // "3"; the same keying is used for every array in this constructor.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerIntTraceArray[i].Key = (i).ToString();
                m_markerIntTraceArray[i].DefaultValue = 1;
                // Trace number is bounded to 1..12 inclusive.
                m_markerIntTraceArray[i].MaxValue = 12;
                m_markerIntTraceArray[i].MinValue = 1;
                // Both the step keys and the knob move the trace number by 1 per step or tick.
                m_markerIntTraceArray[i].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            }

            // Marker function type enums
            m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(
                                                MarkerFunctionType.Off, true);
            // This array gets a SCPI header below, while the trace array above gets none.
            m_markerFuncTypeArray.Key = IBSpuriousNames.MarkerFunctionType;
            m_markerFuncTypeArray.Size = markerCount;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = (int)SaveRecallType.State_SaveRecallable;
            // The marker slot in the header holds the string form of
            // IbspMarkerDataHandler.MARKER_NUM rather than a fixed marker number.
            SetScpiCommand(m_markerFuncTypeArray, "CALCulate:" + groupType + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM.ToString() + ">:FUNCtion", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_markerFuncTypeArray[i].Key = (i).ToString();
            }

            // Band span
            m_bandSpanArray = new ExtendedFrequencyParameterArray(
                                                new DoubleParameterArrayQuery(
                                                dataHandler.GetBandSpan));
            // Unlike the trace array, no array-level default is set here; defaults are set per
            // element in the loop.
            m_bandSpanArray.Key = IBSpuriousNames.MarkerBandSpan;
            m_bandSpanArray.Size = markerCount;
            m_bandSpanArray.SaveRecallType = (int)SaveRecallType.State_SaveRecallable;
            SetScpiCommand(m_bandSpanArray, "CALCulate:" + groupType + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM.ToString() + ">:FUNCtion:BAND:SPAN", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandSpanArray[i].Key = (i).ToString();
                m_bandSpanArray[i].DisplayName = "Band Span";
                m_bandSpanArray[i].FormatString = "{0:A8}Hz";
                // NaN is accepted as a value for each element, in addition to the numeric range
                // set below.
                m_bandSpanArray[i].NanAllowed = true;
                // Allows the parameter to be entered again while one of its own calls is still
                // running.
                m_bandSpanArray[i].AllowReentrantCalls = true;
                // With the band defaults below, right minus left is 2402.5 MHz minus 2401.5 MHz,
                // which is 1 MHz and so equals this span default.
                m_bandSpanArray[i].DefaultValue = 1000000; // 1 MHz default.
                m_bandSpanArray[i].MaxValue = 79000000;
                m_bandSpanArray[i].MinValue = 100000; // 100 kHz
                // Knob resolution: 160 ticks make one full turn of the knob for this value.
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }

            // Band Right
            m_bandRightArray = new ExtendedFrequencyParameterArray(
                                                new DoubleParameterArrayQuery(
                                                dataHandler.GetBandRight));
            m_bandRightArray.Key = IBSpuriousNames.MarkerBandRight;
            m_bandRightArray.Size = markerCount;
            m_bandRightArray.SaveRecallType = (int)SaveRecallType.State_SaveRecallable;
            SetScpiCommand(m_bandRightArray, "CALCulate:" + groupType + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM.ToString() + ">:FUNCtion:BAND:RIGHt", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandRightArray[i].Key = (i).ToString();
                m_bandRightArray[i].DisplayName = "Band Right";
                m_bandRightArray[i].FormatString = "{0:A8}Hz";
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                m_bandRightArray[i].DefaultValue = 2402.5e6; // 2402.5 MHz default.
                // Right and left edges take any finite double, so of the three band arrays only
                // the span is range-limited here.
                m_bandRightArray[i].MaxValue = double.MaxValue;
                m_bandRightArray[i].MinValue = double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

            // Band Left
            m_bandLeftArray = new ExtendedFrequencyParameterArray(
                                                new DoubleParameterArrayQuery(
                                                dataHandler.GetBandLeft));
            m_bandLeftArray.Key = IBSpuriousNames.MarkerBandLeft;
            m_bandLeftArray.Size = markerCount;
            m_bandLeftArray.SaveRecallType = (int)SaveRecallType.State_SaveRecallable;
            SetScpiCommand(m_bandLeftArray, "CALCulate:" + groupType + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM.ToString() + ">:FUNCtion:BAND:LEFT", false);
            for (int i = 0; i < markerCount; i++)
            {
                m_bandLeftArray[i].Key = (i).ToString();
                m_bandLeftArray[i].DisplayName = "Band Left";
                m_bandLeftArray[i].FormatString = "{0:A8}Hz";
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                // Sits 1 MHz below the right edge default, so the default band is centred on 2402
                // MHz.
                m_bandLeftArray[i].DefaultValue = 2401.5e6; // 2401.5 MHz default.
                m_bandLeftArray[i].MaxValue = double.MaxValue;
                m_bandLeftArray[i].MinValue = double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }

            #region Actions

            // All seven actions are created before any is configured, so the property blocks below
            // can run in any order.
            m_markerAllOff = new ImmediateAction();
            m_markerMax = new ImmediateAction();
            m_markerNextLower = new ImmediateAction();
            m_markerNextLeft = new ImmediateAction();
            m_markerNextRight = new ImmediateAction();
            m_markerMin = new ImmediateAction();
            m_markerPkToPk = new ImmediateAction();

            // Callbacks start as null and are bound further down, after every action has its base
            // settings.
            m_markerAllOff.CallbackDelegate = null;
            m_markerAllOff.CustomerVisible = true;
            m_markerAllOff.DisabledErrorMessage = "";
            // All-off is the only action that is not an array, as it acts on every marker at once
            // instead of on one element.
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

            // All-off takes no marker argument, so it is wrapped in a plain Action instead of the
            // handler's PeakSearchDelegate.
            m_markerAllOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            DataDictionary.Add("AllOffAction", m_markerAllOff);
            // The empty marker brackets in this header match the non-array action, which has no
            // marker to select.
            SetScpiCommand(m_markerAllOff, "CALCulate:" + groupType + ":MARKer<>:AOFF");

            // the scpi commands may allow you to push action button from a specific marker
            // but this being the factory object, those commands wouldn't really apply and
            // are therefore set to trigger off of a specific marker(number 12 is an arbitrary choice)
            m_markerMax.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMax);
            // Each search action is bound to its handler method through PeakSearchDelegate and
            // gets its own header under the same marker 12 slot.
            SetScpiCommand(m_markerMax, "CALCulate:" + groupType + ":MARKer<12>:MAXimum");

            m_markerNextLower.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLower);
            SetScpiCommand(m_markerNextLower, "CALCulate:" + groupType + ":MARKer<12>:MAXimum:NEXT");

            m_markerNextLeft.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLeft);
            SetScpiCommand(m_markerNextLeft, "CALCulate:" + groupType + ":MARKer<12>:MAXimum:LEFT");

            m_markerNextRight.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextRight);
            SetScpiCommand(m_markerNextRight, "CALCulate:" + groupType + ":MARKer<12>:MAXimum:RIGHt");

            m_markerMin.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMin);
            SetScpiCommand(m_markerMin, "CALCulate:" + groupType + ":MARKer<12>:MINimum");

            m_markerPkToPk.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerPkToPk);
            // Peak to peak uses PTPeak directly under the marker, not under MAXimum like the
            // next-peak searches.
            SetScpiCommand(m_markerPkToPk, "CALCulate:" + groupType + ":MARKer<12>:PTPeak");

            // The search actions are stored under these fixed names only after their SCPI headers
            // are set, while all-off is stored before its header.
            DataDictionary.Add("PeakSearchAction", m_markerMax);
            DataDictionary.Add("NextPeakAction", m_markerNextLower);
            DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);
            DataDictionary.Add("NextPeakRightAction", m_markerNextRight);
            DataDictionary.Add("MinSearchAction", m_markerMin);
            DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);

            #endregion
        }
        
        #endregion

    } // End Class IbspMarkerParamsStateFactory
}
