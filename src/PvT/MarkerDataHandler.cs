/*
 * Resolves power-versus-time markers against one of five traces in the data dictionary. The
 * measurement mode, fixed at construction, decides whether a marker's trace value is read through
 * the WiMAX or the GSM/EDGE trace enumeration. GetTraceData is the hub: the peak and minimum
 * searches, the Y readout, the range check and the x-index conversion all fetch the marker's
 * selected trace through it. Time and sample index convert both ways with PVT_SampleInterval. GSM
 * and EDGE shift by PVT_FirstBurstStartPoint samples, so GetMarkerXIndex and MarkerAbsXFromXIndex
 * stay inverses. A handler on marker trace changes undoes a selection whose hold or limit trace is
 * switched off.
 */
using System;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

using InstConfiguration;
using BriroDor.Instrument.Shared;
using BriroDor.Hooks;

namespace BriroDor.Measurements.PvT
{
    #region MarkerDataHandler

    /// <summary>
    /// Every trace lookup and time-to-index conversion branches on the stored mode. Modes other
    /// than WiMAXOFDMA, GMSK and EDGE yield no trace and NaN positions, and trace changes in those
    /// modes are left alone.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        #region TYPES

        /// <summary>
        /// Total number of markers.
        /// </summary>
        public const int TOTAL_MARKER_NUM = 12;

        /// <summary>
        /// Delegates for SCPI 'max' and 'min' marker commands not relying on an immediate data array update.
        /// </summary>
        public delegate void MarkerImmDel();

        /// <summary>
        /// Delegates for SCPI 'max' and 'min' marker commands that rely on an immediate data array update.
        /// </summary>
        public delegate void MarkerImmDelIndex(int indexOne);

        #endregion

        #region FIELDS
        /// <summary>
        /// Hold the current mode of PvT, may be WiMAXOFDMA, GSM, EDGE.
        /// </summary>
        private MeasMode m_measMode = MeasMode.WiMAXOFDMA;

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor for the MarkerDataHandler class
        /// </summary>
        public MarkerDataHandler(int markerCount, IDataDictionary dic,MeasMode measMode)
            : base(markerCount, dic)
        {
            // The mode decides both the trace enumeration used to cast marker trace values and
            // whether the first-burst offset applies; nothing in this class changes it afterwards.
            m_measMode = measMode;
        }
        #endregion

        #region OVERRIDE
        /// <summary>
        /// Add event as needed. 
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Base events are wired first; the added handler runs whenever a marker's trace
            // selection changes, so a choice of a disabled hold or limit trace can be refused.
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

        /// <summary>
        /// respond to marker trace change event
        /// Set the markers belong to hidden traces to be disabled
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            // The sender is located in the array to learn which marker's trace selection changed.
            int index = MarkerTraceDataArray.FindIndex(sender);
            if (m_measMode == MeasMode.WiMAXOFDMA)
            {
                // The RF envelope is always allowed; each other trace is checked against its own
                // enable flag.
                MarkerTraceType_WiMAX traceType = (MarkerTraceType_WiMAX)MarkerTraceDataArray[index].Value;
                switch (traceType)
                {
                    case MarkerTraceType_WiMAX.Rfenvelope:
                        break;
                    case MarkerTraceType_WiMAX.Maxhold:
                        // When max hold is off, the previous selection is restored; if the flag is
                        // absent from the dictionary, the new selection stands.
                        IBooleanParameter holdState = _dataDictionary["PVT_MaxHoldState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                    case MarkerTraceType_WiMAX.Minhold:
                        holdState = _dataDictionary["PVT_MinHoldState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                    case MarkerTraceType_WiMAX.UpperLimitMask:
                    case MarkerTraceType_WiMAX.LowerLimitMask:
                        // Both mask traces share the one enable flag, so turning limit masks off
                        // refuses either of them.
                        holdState = _dataDictionary["PVT_LimitMaskState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                }
            }
            else if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                // Same rules as the WiMAX branch, with the stored value cast to the GSM/EDGE
                // enumeration instead.
                MarkerTraceType_GsmEdge traceType = (MarkerTraceType_GsmEdge)MarkerTraceDataArray[index].Value;
                switch (traceType)
                {
                    case MarkerTraceType_GsmEdge.Rfenvelope:
                        break;
                    case MarkerTraceType_GsmEdge.Maxhold:
                        IBooleanParameter holdState = _dataDictionary["PVT_MaxHoldState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                    case MarkerTraceType_GsmEdge.Minhold:
                        holdState = _dataDictionary["PVT_MinHoldState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                    case MarkerTraceType_GsmEdge.UpperLimitMask:
                    case MarkerTraceType_GsmEdge.LowerLimitMask:
                        holdState = _dataDictionary["PVT_LimitMaskState"] as IBooleanParameter;
                        if (null != holdState && false == holdState.Value)
                        {
                            MarkerTraceDataArray[index].Value = MarkerTraceDataArray[index].PreviousValue;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Move marker to maximum trace value
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            // SCPI marker numbers are 1-based, so marker 1 maps to index 0.
            int index = scpiIndex - 1;
            // Searching with a marker that is off also turns it on.
            if (false == GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameter<float> traceData = GetTraceData(index);
            // With no trace for the selected type, the marker is still turned on but is not moved.
            if (null == traceData) return;
            SAListValue<float> list = (SAListValue<float>)traceData.Value;
            if (list.Length != 0)
            {
                // First, search for raw data maximum, and abscissa of the data
                double maxdata = double.MinValue;
                int markerIndex = -1;
                for (int i = 0; i < list.Length; i++)
                {
                    // Strict greater-than keeps the first of equal peaks: for values {-3, -1, -1},
                    // markerIndex ends at 1.
                    if (list[i] > maxdata)
                    {
                        maxdata = list[i];
                        markerIndex = i;
                    }
                }
                // Stores a sample index, not a time.
                MarkerXIndexDataArray[index].Value = markerIndex;
            }
        }

        /// <summary>
        /// Move marker to minimum trace value
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (false == GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }
            SAListParameter<float> traceData = GetTraceData(index);

            if (null == traceData) return;
            SAListValue<float> list = (SAListValue<float>)traceData.Value;
            // An empty trace leaves the marker position unchanged.
            if (list.Length != 0)
            {
                double mindata = double.MaxValue;
                int markerIndex = -1;

                // First, search for raw data minimum, and abscissa of the data
                for (int i = 0; i < list.Length; i++)
                {
                    // Strict less-than keeps the first of equal minima: for {-5, -7, -7}, the
                    // marker goes to 1.
                    if (list[i] < mindata)
                    {
                        mindata = list[i];
                        markerIndex = i;
                    }
                }
                MarkerXIndexDataArray[index].Value = markerIndex;
            }
        }


        /// <summary>
        /// Overrides the mechanism by which marker's absolute y position is calculated.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            // A marker whose trace cannot be resolved reads NaN, whether it is on or off.
            SAListParameter<float> traceData = GetTraceData(index);
            if (null == traceData) return double.NaN;
            SAListValue<float> list = (SAListValue<float>)traceData.Value;
            
            if (!GetMarkerState(index) || list.Length == 0) 
                return double.NaN;

            // The fractional index is rounded to the nearest sample: 4.6 reads sample 5, and 4.5
            // reads sample 4 because Math.Round rounds halves to even.
            double i = GetMarkerXIndex(index);
            // A NaN index fails both comparisons and falls through to NaN.
            if (i >= 0 && i <= (list.Length - 1))
            {
                int ii = (int)Math.Round(i);
                return list[ii];
            }

            return double.NaN;

        }

        /// <summary>
        /// Overrides the mechanism by which marker's output SCPI Y value is calculated.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            MarkerDepInfos.MarkerType type = GetMarkerType(index);
            switch (type)
            {
                case MarkerDepInfos.MarkerType.Normal:
                    return GetMarkerAbsYPosition(index);
                case MarkerDepInfos.MarkerType.Delta:
                    // The reference marker number is 1-based like SCPI numbers, so it is shifted
                    // to an array index.
                    int referenceIndex = GetMarkerReference(index) - 1;
                    // A delta reading needs both markers inside their traces, and the result is in
                    // trace units: -10 minus -25 gives 15.
                    if (IsMarkerInRange(index) && IsMarkerInRange(referenceIndex))
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceIndex);
                    }
                    return double.NaN;

            }

            // Marker types other than Normal and Delta have no Y value here.
            return double.NaN;
        }

        /// <summary>
        /// Overrides the mechanism by which the marker is converted to an index in the trace.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            // A marker that is off has no index, so every reading built on this one is NaN.
            if (!GetMarkerState(index)) return Double.NaN;
            SAListParameter<float> traceData = GetTraceData(index);
            if (null == traceData) return double.NaN;
            // The sample interval turns time into a sample count; without it, no position can be
            // converted.
            ITimeParameter xinc = _dataDictionary["PVT_SampleInterval"] as ITimeParameter;
            if (null == xinc) return double.NaN;

            double xIndex;
            
            if (m_measMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAX times start at sample 0: with a 1 µs interval, 25 µs is index 25.
                xIndex = GetMarkerAbsXPosition(index) / xinc.Value;
            }
            else if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                IIntParameter firstBurstStartPoint = _dataDictionary["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (null != firstBurstStartPoint)
                {
                    // GSM/EDGE times count from the first burst start, so its sample offset is
                    // added back: with a 1 µs interval and start point 100, -20 µs maps to index
                    // 80.
                    xIndex = (GetMarkerAbsXPosition(index) + firstBurstStartPoint.Value * xinc.Value) / xinc.Value;
                }
                else return double.NaN;
            }
            else return double.NaN;

            // Indexes past the last sample or below zero give NaN; a fraction is kept for callers
            // to round.
            if (xIndex > ((SAListValue<float>)traceData.Value).Length - 1 || xIndex < 0)
                return double.NaN;

            return xIndex;
        }
        #endregion

        #region PROTECTED

        /// <summary>
        /// Gets the default position of the marker.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return 0;
        }

        /// <summary>
        /// Returns the absolute x position of a marker given its index within the markers and the index within a trace. 
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            // Same time base as GetMarkerXIndex, so the two conversions must change together.
            ITimeParameter xinc = _dataDictionary["PVT_SampleInterval"] as ITimeParameter;
            if (null == xinc) return double.NaN;
            if (m_measMode == MeasMode.WiMAXOFDMA)
            {
                return xinc.Value * xIndex;
            }
            else if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                IIntParameter firstBurstStartPoint = _dataDictionary["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (null != firstBurstStartPoint)
                {
                    // Inverse of GetMarkerXIndex: index 80 with start point 100 and a 1 µs
                    // interval gives -20 µs, so samples before the burst get negative times.
                    return (xIndex - firstBurstStartPoint.Value) * xinc.Value;
                }
                else return double.NaN;
            }
            
            // Other modes have no time axis.
            return double.NaN;
        }

        /// <summary>
        /// Return desired trace[0] data to marker
        /// </summary>
        private SAListParameter<float> GetTraceData(int index)
        {
            // Stays null for an unknown mode or a trace value outside the enumeration; callers
            // turn null into NaN, false or no move.
            SAListParameter<float> traceArray = null;
            if (m_measMode == MeasMode.WiMAXOFDMA)
            {
                MarkerTraceType_WiMAX type = (MarkerTraceType_WiMAX)GetMarkerTrace(index);
                switch (type)
                {
                    case MarkerTraceType_WiMAX.Rfenvelope:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                        break;
                    case MarkerTraceType_WiMAX.Maxhold:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
                        break;
                    case MarkerTraceType_WiMAX.Minhold:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
                        break;
                    case MarkerTraceType_WiMAX.UpperLimitMask:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
                        break;
                    case MarkerTraceType_WiMAX.LowerLimitMask:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
                        break;
                }
            }
            else if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                MarkerTraceType_GsmEdge type = (MarkerTraceType_GsmEdge)GetMarkerTrace(index);
                switch (type)
                {
                    case MarkerTraceType_GsmEdge.Rfenvelope:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                        break;
                    case MarkerTraceType_GsmEdge.Maxhold:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
                        break;
                    case MarkerTraceType_GsmEdge.Minhold:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
                        break;
                    case MarkerTraceType_GsmEdge.UpperLimitMask:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
                        break;
                    case MarkerTraceType_GsmEdge.LowerLimitMask:
                        traceArray = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
                        break;
                }
            }

            return traceArray;
        }

        /// <summary>
        /// If the marker is in range of the trace
        /// </summary>
        private bool IsMarkerInRange(int index)
        {
            SAListParameter<float> traceData = GetTraceData(index);
            if (null == traceData) return false;
            ITimeParameter xinc = _dataDictionary["PVT_SampleInterval"] as ITimeParameter;
            if (null == xinc) return false;

            // The window is half-open, [0, interval × length). In GSM/EDGE the time is shifted by
            // the first burst start, as GetMarkerXIndex does.
            double offset = 0;
            if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                IIntParameter firstBurstStartPoint = _dataDictionary["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (null == firstBurstStartPoint) return false;
                offset = firstBurstStartPoint.Value * xinc.Value;
            }
            // Example: with a 1 µs interval, 200 samples and start point 100, a marker at 99 µs
            // becomes 199 µs and is inside, while 100 µs becomes 200 µs and is out.
            if (0 <= GetMarkerAbsXPosition(index) + offset &&
                GetMarkerAbsXPosition(index) + offset < xinc.Value * ((SAListValue<float>)traceData.Value).Length)
            {
                return true;
            }

            return false;
        }

        #endregion
    }

    #endregion
}
