/*
 * Places and reads markers on the power-versus-time traces, keeping each marker's X as an absolute
 * time and converting it to a sample index by dividing by the PVT_ActualSampleInterval parameter.
 * GetTraceData maps a marker's selected trace type to a float list in the data dictionary, and
 * every position and value query goes through it, returning NaN or false when that trace or the
 * interval is absent. MarkerMax and MarkerMin search the chosen trace and write the winning sample
 * index back to the marker. A trace-change handler undoes a trace selection whose hold or
 * limit-mask result is switched off.
 */
namespace BriroDor.Measurements.WlanPvT
{
    using System;

    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.MarkerDepInfos;

    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using DataDictionary = Keysight.SA.Data.DataDictionary;

    /// <summary>
    /// Class for handling markers.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        public delegate void MarkerImmDel();
        public delegate void MarkerImmDelIndex(int indexOne);

        /// <summary> Max number of markers.  Needed for GWN and other markers.</summary>
        public const int TOTAL_MARKER_NUM = 12;

        /// <summary>
        /// Constructor for Marker Handler.
        /// </summary>
        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {}

        /// <summary>
        /// Hook events.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Registered after the base hooks so that any change of a marker's trace selection is
            // checked by MarkerTraceValueChanged, which may write the previous value straight
            // back.
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            // The sender is the element of the marker-trace array that changed, so its position is
            // the zero-based marker index used for the lookups below.
            int index = MarkerTraceDataArray.FindIndex(sender);

            MarkerTraceType measType = (MarkerTraceType)MarkerTraceDataArray[index].Value;
            IBooleanParameter STvalue;
            IBooleanParameter LMvalue;

            // if trying to switch to a measurement that doesn't apply then switch back
            switch (measType)
            {
                // Only Max hold, Min hold and the two limit masks are checked here; RF envelope
                // and any other type are accepted as chosen, and a missing state parameter also
                // leaves the new selection in place.
                case MarkerTraceType.Maxhold:
                    STvalue = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                    if (STvalue != null && STvalue.Value == false)
                        MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                    break;
                case MarkerTraceType.Minhold:
                    STvalue = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                    if (STvalue != null && STvalue.Value == false)
                        MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                    break;
                case MarkerTraceType.UpperLimitMask:
                case MarkerTraceType.LowerLimitMask:
                    LMvalue = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                    if (LMvalue != null && LMvalue.Value == false)
                        MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                    break;
            }
        }

        /// <summary>
        /// Public interface for setting the marker to the highest point.
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            // SCPI marker numbers start at 1, so marker 1 maps to array slot 0.
            int index = scpiIndex - 1;

            // The marker is turned on before the trace lookup, so it stays on even if no trace
            // data is found and the method returns early.
            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            IListParameter traceData = GetTraceData(index);
            if (traceData == null)
                return;

            ListValue data = traceData.Value;

            if (data.Length != 0)
            {
                // Starting below every float means the first sample wins the first comparison, and
                // the strict greater-than keeps the earliest sample when several share the peak,
                // e.g. values [-3, 5, 5] give index 1.
                double currMaxValue = Double.MinValue;
                int currMaxIndex = -1;

                for (int i = 0; i < data.Length; i++)
                {
                    if ((float)data[i] > currMaxValue)
                    {
                        currMaxValue = (float)data[i];
                        currMaxIndex = i;
                    }
                }

                // Stores the sample position, such as 1 in the example above, rather than a time.
                MarkerXIndexDataArray[index].Value = currMaxIndex;
            }
        }

        /// <summary>
        /// Public interface for setting the marker to the lowest point.
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            IListParameter traceData = GetTraceData(index);
            if (traceData == null)
                return;

            ListValue data = traceData.Value;

            if (data.Length != 0)
            {
                // Mirrors MarkerMax: starting above every float and using a strict less-than keeps
                // the earliest lowest sample, e.g. [4, -2, -2] gives index 1.
                double currMinValue = Double.MaxValue;
                int currMinIndex = -1;

                for (int i = 0; i < data.Length; i++)
                {
                    if ((float)data[i] < currMinValue)
                    {
                        currMinValue = (float)data[i];
                        currMinIndex = i;
                    }
                }

                MarkerXIndexDataArray[index].Value = currMinIndex;
            }
        }

        /// <summary>
        /// Called by GetMarkerScpiY, just returns the basic y value, does not account for marker type.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            IListParameter traceData = GetTraceData(index);
            if (traceData == null)
                return Double.NaN;

            ListValue data = traceData.Value;

            if (GetMarkerState(index) && data.Length != 0)
            {
                // Despite its name, yIndex is the X sample index from GetMarkerXIndex, which is
                // NaN when the marker lies past the trace; NaN fails both comparisons below, so
                // the method falls through to NaN.
                double yIndex = GetMarkerXIndex(index);

                if (yIndex >= 0 && yIndex <= data.Length - 1)
                    return (float)(data[(int)Math.Round(yIndex)]);
            }

            return Double.NaN;
        }

        public override double GetMarkerScpiY(int index)
        {
            MarkerType markerType = GetMarkerType(index);

            switch (markerType)
            {
                case MarkerType.Absolute:
                    return GetMarkerAbsYPosition(index);
                case MarkerType.Delta:
                    // Reference numbers are taken as 1-based like SCPI indexes, so reference 1 is
                    // compared as slot 0.
                    int indexToCompare = GetMarkerReference(index) - 1;

                    // Both markers must lie within their own trace's time span; the result is this
                    // marker's level minus the reference's, e.g. -12.0 and -20.0 give 8.0.
                    if (IsMarkerInRange(index) && IsMarkerInRange(indexToCompare))
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(indexToCompare);
                    else
                        return Double.NaN;
                default:
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Method for retrieving the marker X index.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (GetMarkerState(index) == false)
                return Double.NaN;

            IListParameter traceData = GetTraceData(index);
            if (traceData == null)
                return Double.NaN;

            ITimeParameter sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (sampleInterval == null)
                return Double.NaN;

            // Example: a marker at 2e-6 s with a 1e-7 s sample interval gives index 20; the result
            // may be fractional.
            double xIndex = GetMarkerAbsXPosition(index) / sampleInterval.Value;

            // For a 100-sample trace the valid indexes are 0 to 99; anything outside returns NaN
            // rather than being clamped.
            if ((xIndex > traceData.Value.Length - 1) || (xIndex < 0))
                return Double.NaN;

            return xIndex;
        }

        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            ITimeParameter sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (sampleInterval == null)
                return Double.NaN;

            // Inverse of the division in GetMarkerXIndex: index 20 at a 1e-7 s interval gives 2e-6
            // s.
            return sampleInterval.Value * xIndex;
        }

        private SAListParameter<float> GetTraceData(int index)
        {
            // Stays null for any trace type without a case below, and callers treat null as no
            // data.
            SAListParameter<float> retValue = null;

            switch ((MarkerTraceType)GetMarkerTrace(index))
            {
                case MarkerTraceType.Rfenvelope:
                    retValue = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                    break;
                case MarkerTraceType.Maxhold:
                    retValue = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
                    break;
                case MarkerTraceType.Minhold:
                    retValue = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
                    break;
                case MarkerTraceType.UpperLimitMask:
                    retValue = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
                    break;
                case MarkerTraceType.LowerLimitMask:
                    retValue = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
                    break;
            }
            return retValue;
        }

        private bool IsMarkerInRange(int index)
        {
            IListParameter traceData = GetTraceData(index);
            if (traceData == null)
                return false;

            ITimeParameter sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (sampleInterval == null)
                return false;

            // The accepted span is half-open, from 0 up to but excluding interval times length, so
            // 100 samples at 1e-7 s accept times from 0 to just below 1e-5 s.
            if ((0 <= (GetMarkerAbsXPosition(index))) && ((GetMarkerAbsXPosition(index)) < (sampleInterval.Value * ((ListValue)traceData.Value).Length)))
                return true;
            else
                return false;
        }
    }
}
