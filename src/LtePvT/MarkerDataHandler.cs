/*
 * Marker handling for the LTE power-versus-time measurement, built on the time-domain marker base
 * class. Each marker's trace selection is mapped to a named trace list in the shared data
 * dictionary. Marker times are converted to sample indexes, and back, using the
 * "PVT_SampleInterval" parameter and the measurement start time. Peak and minimum searches write a
 * sample index for the marker. Y readouts take the sample at the marker, and delta markers
 * subtract their reference marker's value. When a marker is switched to a trace whose display
 * state is off, its trace selection is reverted.
 */
using BriroDor.Instrument.Shared;
using System;
using System.Diagnostics;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.Collections.Concurrent;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// This class handles marker related functions for the PvT measurement.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        #region Constructor
        public MarkerDataHandler(int markerCount, IDataDictionary dic)
        :base(markerCount, dic)        
        {
        }

        #endregion

        #region Properties
        public const int TOTAL_MARKER_NUM = 12;

        public delegate void MarkerImmDel();
        public delegate void MarkerImmDelIndex(int indexOne);

        #endregion Properties

        #region MarkerDataHandler members

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // add additional event subscribes here            
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

      

        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            // The sender is the element of the array that changed, so its position is the 0-based
            // marker index.
            int markerIndex = MarkerTraceDataArray.FindIndex(sender);
            var markerTraceOption = (MarkerTraceType)MarkerTraceDataArray[markerIndex].Value;

            // Revert the trace selection for traces currently not being displayed
            switch (markerTraceOption)
            {
                case MarkerTraceType.Rfenvelope:         
                    break;

                case MarkerTraceType.Maxhold:
                    // When this state flag is off, the previous selection is restored so the
                    // marker does not sit on a hidden trace. If the parameter is missing, the new
                    // selection is kept.
                    var maxhold = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                    if ((maxhold != null) && (!maxhold.Value))
                    {
                        MarkerTraceDataArray[markerIndex].Value = MarkerTraceDataArray[markerIndex].PreviousValue;
                    }                   
                    break;

                case MarkerTraceType.Minhold:
                    var minhold = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                    if ((minhold != null) && (!minhold.Value))
                    {
                        MarkerTraceDataArray[markerIndex].Value = MarkerTraceDataArray[markerIndex].PreviousValue;
                    }                      
                    break;

                // The upper and lower limit masks share one state flag, so this case falls through
                // to the lower mask case.
                case MarkerTraceType.UpperLimitMask:
                  
                case MarkerTraceType.LowerLimitMask:
                    var limitMask = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                    if ((limitMask != null) && (!limitMask.Value)) 
                    {
                        MarkerTraceDataArray[markerIndex].Value = MarkerTraceDataArray[markerIndex].PreviousValue;
                    }                  
                    break;

				case MarkerTraceType.RMS70ustrace:

					var rms70us = _dataDictionary.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
					if ((rms70us != null) && (!rms70us.Value))
					{
						MarkerTraceDataArray[markerIndex].Value = MarkerTraceDataArray[markerIndex].PreviousValue;
					}
					break;

				default:
                    break;
            }

        }
        /// <summary>
        /// scpiIndex is 1-based. The marker is switched on first, so it stays on even if the trace
        /// is missing or empty and the search never runs. The search keeps the first of several
        /// equal peaks: for samples [-5, -2, -2] it writes index 1.
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;

            if (!GetMarkerState(markerIndex))
            {
                MarkerStateDataArray[markerIndex].Value = true;
            }

            var selectedTrace = GetTraceData(markerIndex);
            if (selectedTrace == null)
            {
                return;
            }

            var data = selectedTrace.Value;
            if (data.Length == 0)
            {
                return;
            }

            // Starting from double.MinValue makes any finite first sample the initial maximum.
            double maxValue = double.MinValue;
            int resIndex = -1;

            for (int index = 0; index < data.Length; index++)
            {
                if (data[index] > maxValue)
                {
                    maxValue = data[index];
                    resIndex = index;
                }
            }

            MarkerXIndexDataArray[markerIndex].Value = resIndex;
        }

        /// <summary>
        /// Mirrors MarkerMax: on a tie it keeps the first lowest sample, so [-2, -7, -7] gives
        /// index 1.
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;

            if (!GetMarkerState(markerIndex))
            {
                MarkerStateDataArray[markerIndex].Value = true;
            }

            var selectedTrace = GetTraceData(markerIndex);
            if (selectedTrace == null)
            {
                return;
            }

            var data = selectedTrace.Value;
            if (data.Length == 0)
            {
                return;
            }

            double minValue = double.MaxValue;
            int resIndex = -1;

            for (int index = 0; index < data.Length; index++)
            {
                if (data[index] < minValue)
                {
                    minValue = data[index];
                    resIndex = index;
                }
            }

            MarkerXIndexDataArray[markerIndex].Value = resIndex;
        }

        /// <summary>
        /// index is 0-based. The result is NaN when the trace is missing, the marker is off, the
        /// trace is empty, or the x index is NaN. A NaN x index fails both comparisons below.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            var selectedTrace = GetTraceData(index);
            if (selectedTrace == null)
            {
                return double.NaN;
            }

            var data = selectedTrace.Value;
            if (!GetMarkerState(index) || data.Length == 0)
            {
                return double.NaN;
            }

            double xIndex = GetMarkerXIndex(index);

            if (xIndex >= 0 && xIndex <= data.Length - 1)
            {
                // The fractional x index is rounded to the nearest sample, so an index of 2.6
                // reads sample 3.
                return data[(int)Math.Round(xIndex)];
            }

            return double.NaN;
        }

        /// <summary>
        /// Normal markers report their absolute trace value. Delta markers report the difference
        /// from their reference marker, and both markers must pass the range check. Any other
        /// marker type yields NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            var markerType = GetMarkerType(index);
            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Normal:
                    return GetMarkerAbsYPosition(index);
                case MarkerDepInfos.MarkerType.Delta:
                    // The stored reference is a 1-based marker number, so 1 is subtracted to get
                    // the 0-based index.
                    int reference = GetMarkerReference(index) - 1;
                    if (IsMarkerInRange(index) && IsMarkerInRange(reference))
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(reference);
                    }

                    return double.NaN;
            }

            return double.NaN;
        }

        /// <summary>
        /// The result may be fractional. For example, with a start time of 0, an interval of 1 µs
        /// and a marker at 2.5 µs, it returns 2.5. Markers that are off, or that lie before the
        /// first sample or after the last, give NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            var selectedTrace = GetTraceData(index);
            if (selectedTrace == null)
            {
                return double.NaN;
            }

            var sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            if (sampleInterval == null)
            {
                return double.NaN;
            }

            var xIndex = (GetMarkerAbsXPosition(index) - m_startTime.Value) / sampleInterval.Value;
            if (xIndex > (selectedTrace.Value.Length - 1) || xIndex < 0)
            {
                return double.NaN;
            }

            return xIndex;
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex: a start of 0, an interval of 1 µs and an index of 3 give 3
        /// µs.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            var sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            if (sampleInterval == null)
            {
                return double.NaN;
            }

            return (m_startTime.Value + sampleInterval.Value * xIndex);
        }   

        /// <summary>
        /// Returns null if the dictionary has no parameter under the selected key. An unknown trace
        /// type also returns null, after a debug assertion.
        /// </summary>
        private SAListParameter<float> GetTraceData(int index)
        {
            SAListParameter<float> data = null;
            var markerTaceType = (MarkerTraceType)GetMarkerTrace(index);

            switch (markerTaceType)
            {
                case MarkerTraceType.Rfenvelope:
                    data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                    break;
                case MarkerTraceType.Maxhold:
                    data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
                    break;
                case MarkerTraceType.Minhold:
                    data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
                    break;
                case MarkerTraceType.UpperLimitMask:
                    data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
                    break;
                case MarkerTraceType.LowerLimitMask:
                    data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
                    break;
				case MarkerTraceType.RMS70ustrace:
					data = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_EntireRf70usRMSTrace");
					break;
				default:
                    Debug.Assert(false, "Wrong marker trace type in PVT.");
                    break;
                
            }
            return data;
        }

        /// <summary>
        /// Gets whether the state of specified marker is on, and its XIndex falls on trace data range.
        /// </summary>
        /// <param name="index">Marker index, 0 based.</param>
        /// <returns></returns>
        private bool IsMarkerInRange(int index)
        {
            var selectedTrace = GetTraceData(index);
            if (selectedTrace == null)
            {
                return false;
            }

            var sampleInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            if (sampleInterval == null)
            {
                return false;
            }

            double xPosition = GetMarkerAbsXPosition(index) - m_startTime.Value;
            // The accepted span is half-open and reaches one interval past the last sample. With
            // 10 samples at 1 µs, positions from 0 up to, but not including, 10 µs pass.
            // GetMarkerXIndex instead stops at 9 µs.
            if (0 <= xPosition && xPosition < sampleInterval.Value * selectedTrace.Value.Length)
            {
                return true;
            }

            return false;
        }

        #endregion MarkerDataHandler members
    }
}
