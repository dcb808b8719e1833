/*
 * Builds the marker state for the WiFi IBSP measurement on top of CommonMarkerStateFactory, and
 * all of the work happens in the constructor. For each of markerCount markers it creates
 * per-marker parameter arrays for the trace index, the marker function, and the band span, right
 * edge and left edge. The three band arrays read their values through query delegates on the
 * supplied IbspMarkerDataHandler. It then creates immediate actions for all-off and for the peak
 * searches, binds each to a handler method, and registers each under a SCPI header below
 * CALCulate:ACLRatio:MARKer.
 */
using System;
using BriroDor.Data;
using BriroDor.MacUtilities;
using Agilent.TMFramework;
using Agilent.TMFrameworkInternal;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{

    /// <summary>
    /// Per-marker parameters and actions for the IBSP marker menu; the empty DesignerCategory keeps
    /// Visual Studio from opening a designer view for this class.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]

    public class IbspMarkerParamsStateFactory : CommonMarkerStateFactory
    {
        //
        // marker parameters
        //
        private IIntParameterArray m_markerIntTraceArray;
        /// <summary>
        /// Function selected for each marker; it defaults to Off.
        /// </summary>
        private IEnumParameterArray m_markerFuncTypeArray;
        /// <summary>
        /// The band arrays are query-backed, so a read goes to the data handler's GetBandSpan,
        /// GetBandRight or GetBandLeft rather than only to stored values.
        /// </summary>
        private ExtendedFrequencyParameterArray m_bandSpanArray;
        private ExtendedFrequencyParameterArray m_bandRightArray;
        private ExtendedFrequencyParameterArray m_bandLeftArray;

        //
        // marker actions
        //
        protected ImmediateAction m_markerAllOff;
        /// <summary>
        /// Protected so derived factories can reach the actions; every one except m_markerAllOff
        /// acts on a single marker.
        /// </summary>
        protected ImmediateAction m_markerMax;
        protected ImmediateAction m_markerNextLower;
        protected ImmediateAction m_markerNextLeft;
        protected ImmediateAction m_markerNextRight;
        protected ImmediateAction m_markerPkToPk;
        protected ImmediateAction m_markerMin;



        /// <summary>
        /// A completely generated MarkerParameters class for WiFi IBSP.
        /// </summary>
        public IbspMarkerParamsStateFactory(int markerCount, IbspMarkerDataHandler dataHandler)
            : base("ACLRatio", markerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.RfSpectrum, dataHandler)
        {
            // Every SCPI header below starts from this string, for example
            // CALCulate:ACLRatio:MARKer<...>:FUNCtion:BAND:SPAN, and it repeats the name given to
            // the base constructor.
            string scpiPathName = "ACLRatio";

            // Trace index for each marker, saved and recalled with the data, with a default of 1
            // at both array and element level.
            m_markerIntTraceArray = new IntParameterArray();
            m_markerIntTraceArray.Key = IBSpuriousNames.MarkerIntTraceArray;
            m_markerIntTraceArray.Size = markerCount;
            m_markerIntTraceArray.DefaultValue = 1;
            m_markerIntTraceArray.SaveRecallType = SaveRecallType.Data;

            // Each element is keyed by its zero-based index as text, so marker 0 is "0". The same
            // keying is used for every array in this constructor.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerIntTraceArray[i].Key = i.ToString();
                m_markerIntTraceArray[i].DefaultValue = 1;

                // The trace index is limited to 1 through 12; both the step keys and the knob move
                // it by one through the same kind of linear provider.
                m_markerIntTraceArray[i].MaxValue = 12;
                m_markerIntTraceArray[i].MinValue = 1;
                m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
            }


            // All markers start with MarkerFunctionType.Off, set both through the factory call and
            // through DefaultValue.
            m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
            m_markerFuncTypeArray.Key = IBSpuriousNames.MarkerFunctionType;
            m_markerFuncTypeArray.Size = markerCount;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = SaveRecallType.Data;
            // The IbspMarkerDataHandler.MARKER_NUM placeholder sits in the marker-number slot of
            // the header, as it does for the three band headers below.
            SetScpiCommand(m_markerFuncTypeArray, "CALCulate:" + scpiPathName + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM + ">:FUNCtion");
            for (int i = 0; i < markerCount; i++)
            {
                m_markerFuncTypeArray[i].Key = i.ToString();
            }


            // The query delegate binds this array to dataHandler.GetBandSpan, so the displayed
            // span comes from the handler.
            m_bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
            m_bandSpanArray.Key = IBSpuriousNames.MarkerBandSpan;
            m_bandSpanArray.Size = markerCount;
            m_bandSpanArray.SaveRecallType = SaveRecallType.Data;
            SetScpiCommand(m_bandSpanArray, "CALCulate:" + scpiPathName + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:SPAN");


            for (int i = 0; i < markerCount; i++)
            {
                m_bandSpanArray[i].Key = i.ToString();
                m_bandSpanArray[i].DisplayName = "Band Span";
                m_bandSpanArray[i].FormatString = "{0:A8}Hz";
                // NaN is accepted and reentrant calls are allowed. The right and left band arrays
                // repeat the same two settings.
                m_bandSpanArray[i].NanAllowed = true;
                m_bandSpanArray[i].AllowReentrantCalls = true;
                // Default span is 1e6 Hz, clamped to the range 100000 to 3.2E8 Hz. These are the
                // only finite bounds among the three band arrays.
                m_bandSpanArray[i].DefaultValue = (double)1e6;
                m_bandSpanArray[i].MaxValue = 3.2E8;
                m_bandSpanArray[i].MinValue = (double)100000;
                // A knob revolution is 160 ticks for span, right edge and left edge alike.
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }


            m_bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
            m_bandRightArray.Key = IBSpuriousNames.MarkerBandRight;
            m_bandRightArray.Size = markerCount;
            m_bandRightArray.SaveRecallType = SaveRecallType.Data;
            SetScpiCommand(m_bandRightArray, "CALCulate:" + scpiPathName + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:RIGHt");


            for (int i = 0; i < markerCount; i++)
            {
                m_bandRightArray[i].Key = i.ToString();
                m_bandRightArray[i].DisplayName = "Band Right";
                m_bandRightArray[i].FormatString = "{0:A8}Hz";
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                // The right-edge default of 2402500000 Hz lies 1e6 above the left-edge default of
                // 2401500000 Hz, which equals the default band span. The edges take the full
                // double range as bounds, so only span is range-limited.
                m_bandRightArray[i].DefaultValue = (double)2402500000d;
                m_bandRightArray[i].MaxValue = double.MaxValue;
                m_bandRightArray[i].MinValue = double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

            m_bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
            m_bandLeftArray.Key = IBSpuriousNames.MarkerBandLeft;
            m_bandLeftArray.Size = markerCount;
            m_bandLeftArray.SaveRecallType = SaveRecallType.Data;
            SetScpiCommand(m_bandLeftArray, "CALCulate:" + scpiPathName + ":MARKer<" + IbspMarkerDataHandler.MARKER_NUM + ">:FUNCtion:BAND:LEFT");

            for (int i = 0; i < markerCount; i++)
            {
                m_bandLeftArray[i].Key = i.ToString();
                m_bandLeftArray[i].DisplayName = "Band Left";
                m_bandLeftArray[i].FormatString = "{0:A8}Hz";
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                m_bandLeftArray[i].DefaultValue = (double)2401500000d;
                m_bandLeftArray[i].MaxValue = double.MaxValue;
                m_bandLeftArray[i].MinValue = double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }

            //
            // marker actions
            //
            m_markerAllOff = new ImmediateAction();
            m_markerMax = new ImmediateAction();
            m_markerNextLower = new ImmediateAction();
            m_markerNextLeft = new ImmediateAction();
            m_markerNextRight = new ImmediateAction();
            m_markerMin = new ImmediateAction();
            m_markerPkToPk = new ImmediateAction();

            // The callback starts as null and is replaced before the constructor returns. The same
            // pattern holds for every action below.
            m_markerAllOff.CallbackDelegate = null;
            m_markerAllOff.CustomerVisible = true;
            m_markerAllOff.DisabledErrorMessage = "";
            // All-off is the only action with IsArray false, because it acts on every marker at
            // once. The peak searches are per-marker arrays.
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

            //Marker Arrays
            m_markerAllOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
            // Of the seven actions, only all-off is also stored in DataDictionary, under the key
            // "AllOffAction".
            this.DataDictionary.Add("AllOffAction", m_markerAllOff);
            // This header has an empty marker slot, whereas each peak-search header uses <12>.
            this.SetScpiCommand(m_markerAllOff, "CALCulate:" + scpiPathName + ":MARKer<>:AOFF");

            // Each peak-search action wraps a handler method in
            // IbspMarkerDataHandler.PeakSearchDelegate, so the search itself runs in the data
            // handler. The callback is attached before the SCPI header is registered, and the next
            // four actions follow the same order.
            m_markerMax.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMax);
            this.SetScpiCommand(m_markerMax, "CALCulate:" + scpiPathName + ":MARKer<12>:MAXimum");

            // The NEXT, LEFT and RIGHt headers extend MAXimum, and each maps to its own handler
            // method: MarkerNextLower, MarkerNextLeft or MarkerNextRight.
            m_markerNextLower.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLower);
            this.SetScpiCommand(m_markerNextLower, "CALCulate:" + scpiPathName + ":MARKer<12>:MAXimum:NEXT");

            m_markerNextLeft.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLeft);
            this.SetScpiCommand(m_markerNextLeft, "CALCulate:" + scpiPathName + ":MARKer<12>:MAXimum:LEFT");

            m_markerNextRight.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextRight);
            this.SetScpiCommand(m_markerNextRight, "CALCulate:" + scpiPathName + ":MARKer<12>:MAXimum:RIGHt");

            // MINimum and PTPeak use the same delegate type as the peak searches, bound to
            // MarkerMin and MarkerPkToPk respectively.
            m_markerMin.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMin);
            this.SetScpiCommand(m_markerMin, "CALCulate:" + scpiPathName + ":MARKer<12>:MINimum");

            m_markerPkToPk.CallbackDelegate = new IbspMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerPkToPk);
            this.SetScpiCommand(m_markerPkToPk, "CALCulate:" + scpiPathName + ":MARKer<12>:PTPeak");

        }
    }
}
