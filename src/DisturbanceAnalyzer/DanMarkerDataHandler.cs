/*
 * Places and reads time-axis markers by mapping marker times onto samples of the data trace, and
 * moves the displayed time window. Most methods re-read their parameters from the shared data
 * dictionary first, so the cached fields hold whatever the last call fetched. The peak, next-lower
 * and minimum searches scan only the samples between the X reference and ten divisions later, then
 * store a segment-relative X index. Zooming saves the current reference and scale in history
 * arrays indexed by the zoom count, and stepping back or zooming off restores from them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Dsp;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Marker handler whose X axis is time; a time becomes a sample count by dividing it by the
    /// MeasTime value, which acts as the time per sample.
    /// </summary>
    public class DanMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Null when the measurement passed to the constructor is not a DanMeasurement, because it
        /// is assigned with an as-cast.
        /// </summary>
        DanMeasurement m_danMeas;

        protected SAListParameterArray<float> m_resultTraceArray;
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        protected ITimeParameter m_usedCaptureTime;
        protected IDoubleParameter m_danMaxDuration;
        protected IIntParameter m_acqPoints;
        protected IIntParameter m_markerZoomNum;
        /// <summary>
        /// Saved X scale and reference per zoom level, indexed by m_markerZoomNum; MarkerZoom
        /// writes them and MarkerPreviousZoom and MarkerZoomOff read them back.
        /// </summary>
        protected IDoubleParameterArray m_prevXScalePerDiv;
        protected IDoubleParameterArray m_prevXRef;
        /// <summary>
        /// Time-window bounds used for range checks; methods set them either to the visible window
        /// or to zero through the maximum duration, so their value depends on the last call.
        /// </summary>
        private double m_startTime;
        private double m_stopTime;
        /// <summary>
        /// Element 0 is the sample count of the current segment, which the index formulas place at
        /// the last that many samples of the trace.
        /// </summary>
        private IIntParameterArray m_currentSegment;

        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// Sizes the base handler for the factory's marker count and fetches the resource manager
        /// named EMIReceiver from the instrument service provider.
        /// </summary>
        public DanMarkerDataHandler(IMeasurement theMeas, IDataDictionary data)
            : base(MarkerStateFactory.c_NumberOfMarkers, data)
        {
            m_danMeas = theMeas as DanMeasurement;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();

            m_resources = factory.GetResourceManager("EMIReceiver");
        }

        /// <summary>
        /// Turns the marker on if needed and moves it to the highest nonzero visible sample.
        /// Example: trace length 1000, segment 400, X ref 0.01 and 0.0001 per sample give start
        /// 1000-400+100 = 700; 0.002 per division makes ten divisions 200 samples, so samples 700
        /// to 899 are scanned, and a peak at 750 stores X index 400-(1000-750)-1 = 149.
        /// </summary>
        public void MarkerMax(int scpiIndex)   
        {
            IMarkerYParameterArray  markery = _dataDictionary["MarkerY"] as IMarkerYParameterArray;
            
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[NameStrings.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_danMaxDuration = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];

            // Any exception in the search is shown in a message box instead of reaching the
            // caller.
            try
            {
                int markerIndex = scpiIndex -1; //scpi Index is offset by 1 from m_markerStateDataArray.
                int tempEndIndex;

                // The marker is switched on before the search, so it stays on even when no sample
                // is found.
                if (!GetMarkerState(markerIndex))
                {
                    MarkerStateDataArray[markerIndex].Value = true;
                }

                SAListParameterArray<float> resultTraceArray = (SAListParameterArray<float>)_dataDictionary[NameStrings.DataTrace];
                if (resultTraceArray == null)
                {
                    return;
                }

                ListValue resultTraceArrayValue = resultTraceArray[GetMarkerTrace(markerIndex)].Value;

                if (resultTraceArrayValue.Length != 0)
                {
                    // Starting from the lowest float lets the first nonzero sample win; zero
                    // samples are never chosen.
                    float fMaxAmpl = Single.MinValue;
                    int maxSample = -1;
                    int startindex = resultTraceArrayValue.Length - m_currentSegment[0].Value + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                    // The end is clamped to the trace length, so a window reaching past the newest
                    // sample stops at the last one.
                    if ((startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value)) < resultTraceArrayValue.Length)
                        tempEndIndex = startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value);
                    else
                        tempEndIndex = resultTraceArrayValue.Length;
                    for (int dataCount = startindex; dataCount < tempEndIndex; dataCount++)
                    {
                        if (((float)resultTraceArrayValue[dataCount] > fMaxAmpl) && ((float)resultTraceArrayValue[dataCount] != 0))
                        {
                            fMaxAmpl = (float)resultTraceArrayValue[dataCount];
                            maxSample = dataCount;
                        }
                    }

                    // maxSample stays -1 when the window is empty or all its samples are zero, and
                    // the marker is then left where it was.
                    if (maxSample != -1)
                    {
                        // Converts the trace index back to a position counted from the segment
                        // start, the reverse of the start index formula, less one.
                        MarkerXIndexDataArray[markerIndex].Value = (double)(m_currentSegment[0].Value - (resultTraceArrayValue.Length - maxSample)-1);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Moves the marker to the largest visible sample strictly below the amplitude at its
        /// current position, skipping zeros, so repeated calls step down through the amplitudes.
        /// </summary>
        public void MarkerNextLower(int scpiIndex)
        {
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[NameStrings.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            
            int tempEndIndex;
            int markerIndex = scpiIndex - 1; //scpi Index is offset by 1 from m_markerStateDataArray.
            if (!GetMarkerState(markerIndex))
            {
                MarkerStateDataArray[markerIndex].Value = true;
            }

            IListParameterArray resultTraceArray = _dataDictionary[NameStrings.DataTrace] as IListParameterArray;
            if (resultTraceArray == null)
            {
                return;
            }
            // A marker without a valid X index has no current amplitude to compare with, so
            // nothing changes.
            if (double.IsNaN(GetMarkerXIndex(markerIndex)))
            {
                return;
            }
            ListValue resultTraceArrayValue = resultTraceArray[GetMarkerTrace(markerIndex)].Value;
            double xIndex = GetMarkerAbsXPosition(markerIndex);
            double currentPos = 0;
            // Maps the marker time to a trace index as the window start does; when the time equals
            // m_stopTime or lies past the segment, currentPos stays 0.
            if (((xIndex != m_stopTime) && (m_currentSegment[0].Value > (xIndex / m_usedCaptureTime.Value))))
            {
                currentPos = resultTraceArrayValue.Length - m_currentSegment[0].Value +
                    (xIndex / m_usedCaptureTime.Value);
            }
            
            if (resultTraceArrayValue.Length != 0)
            {
                // Reads one sample past currentPos, clamped to the last sample, matching the +1 in
                // GetMarkerAbsYPosition.
                float fcurrentAmpl = (float)resultTraceArrayValue[Math.Min((int)currentPos + 1, resultTraceArrayValue.Length - 1)];
                float fNextLowerAmpl = Single.MinValue;
                int lowerSample = -1;
                int startindex = resultTraceArrayValue.Length - m_currentSegment[0].Value + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                if ((startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value)) < resultTraceArrayValue.Length)
                    tempEndIndex = startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value);
                else
                    tempEndIndex = resultTraceArrayValue.Length;
                for (int dataCount = startindex; dataCount < tempEndIndex; dataCount++)
                {
                    if (((float)resultTraceArrayValue[dataCount] < fcurrentAmpl) &&
                        (((float)resultTraceArrayValue[dataCount] > fNextLowerAmpl)) &&
                        ((float)resultTraceArrayValue[dataCount] != 0))
                    {
                        fNextLowerAmpl = (float)resultTraceArrayValue[dataCount];
                        lowerSample = dataCount;
                    }
                }

                // No change when no visible sample is lower than the current one.
                if (lowerSample != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = (double)(m_currentSegment[0].Value - (resultTraceArrayValue.Length - lowerSample) - 1);
                }
            }
        }

        /// <summary>
        /// Moves the marker to the smallest visible sample; here zero may be chosen, and samples
        /// equal to -1000 are skipped instead.
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[NameStrings.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);

            int tempEndIndex;
            int markerIndex = scpiIndex - 1; //scpi Index is offset by 1 from m_markerStateDataArray.
            if (!GetMarkerState(markerIndex))
            {
                MarkerStateDataArray[markerIndex].Value = true;
            }

            IListParameterArray resultTraceArray = _dataDictionary[NameStrings.DataTrace] as IListParameterArray;
            if (resultTraceArray == null)
            {
                return;
            }
            ListValue resultTraceArrayValue = resultTraceArray[GetMarkerTrace(markerIndex)].Value;
            if (resultTraceArrayValue.Length != 0)
            {
                float fMinAmpl = Single.MaxValue;
                int minSample = -1;
                int startindex = resultTraceArrayValue.Length - m_currentSegment[0].Value + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                if ((startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value)) < resultTraceArrayValue.Length)
                    tempEndIndex = startindex + (int)((10 * m_xScalePerDiv.Value) / m_usedCaptureTime.Value);
                else
                    tempEndIndex = resultTraceArrayValue.Length;
                for (int dataCount = startindex; dataCount < tempEndIndex; dataCount++)
                {
                    if (((float)resultTraceArrayValue[dataCount] < fMinAmpl) &&
                        ((float)resultTraceArrayValue[dataCount] != -1000))
                    {
                        fMinAmpl = (float)resultTraceArrayValue[dataCount];
                        minSample = dataCount;
                    }
                }

                if (minSample != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = (double)(m_currentSegment[0].Value - (resultTraceArrayValue.Length - minSample)-1);
                }
            }
        }


        /// <summary>
        /// Zooms ten times in around the marker, saving the old scale and reference at the current
        /// level before incrementing it. Example: scale 0.01 per division and marker at 0.5 give
        /// scale 0.001 and reference 0.5-0.005 = 0.495, so the ten-division window 0.495 to 0.505
        /// is centred on the marker.
        /// </summary>
        public void MarkerZoom(int index)
        {

            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_markerZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            m_prevXRef = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
            m_prevXScalePerDiv = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

            if (!GetMarkerState(index - 1))
            { 
                MarkerStateDataArray[index - 1].Value = true;
            }
            double absposition = GetMarkerAbsXPosition(index - 1);

            // Refuses to zoom when the reduced scale would fall below the parameter minimum,
            // posting an execution error if a message service is available.
            if (m_xScalePerDiv.MinValue <= (m_xScalePerDiv.Value / 10))
            {
                m_prevXScalePerDiv[m_markerZoomNum.Value].Value = m_xScalePerDiv.Value;
                m_prevXRef[m_markerZoomNum.Value].Value = m_xRefLevel.Value;
                m_markerZoomNum.Value++;
                // Uses the old scale, before the next line divides it; swapping the two lines
                // would move the window off centre.
                m_xRefLevel.Value = absposition - (m_xScalePerDiv.Value / 2);
                m_xScalePerDiv.Value = m_xScalePerDiv.Value / 10;
            }
            else
            {
                IMessageService messageService =
                  InstrumentServiceProvider.GetService<IMessageService>();

                if (messageService != null)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError,
                                            ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ZoomExceeded));
                }            
            }
        }

        /// <summary>
        /// Undoes one zoom step by decrementing the level and restoring the reference and scale
        /// saved at it; does nothing at level 0.
        /// </summary>
        public void MarkerPreviousZoom(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_markerZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            m_prevXRef = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
            m_prevXScalePerDiv = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

            if (m_markerZoomNum.Value != 0)
            {
                m_markerZoomNum.Value--;
                m_xRefLevel.Value = m_prevXRef[m_markerZoomNum.Value].Value;
                m_xScalePerDiv.Value = m_prevXScalePerDiv[m_markerZoomNum.Value].Value;
            }
        }
        /// <summary>
        /// Restores the view saved before the first zoom, in slot 0, and clears the zoom level;
        /// does nothing when not zoomed.
        /// </summary>
        public void MarkerZoomOff(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_markerZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            m_prevXRef = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
            m_prevXScalePerDiv = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

            if (m_markerZoomNum.Value != 0)
            {
                m_markerZoomNum.Value = 0;
                m_xRefLevel.Value = m_prevXRef[0 + 0].Value;
                m_xScalePerDiv.Value = m_prevXScalePerDiv[0 + 0].Value;
            }
        }

        /// <summary>
        /// Sets the view so the marker and its reference marker sit at the two edges of the ten
        /// divisions. Example: markers at 0.2 and 0.7 give reference 0.2 and scale 0.05. The
        /// reference number is one-based, hence the -1.
        /// </summary>
        public void MarkerDeltaToSpan(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);

            double markerAbsPosition = GetMarkerAbsXPosition(index - 1);

            double refMarkerAbsPosition = GetMarkerAbsXPosition(GetMarkerReference(index - 1) - 1);

            if (markerAbsPosition > refMarkerAbsPosition)
            {
                m_xRefLevel.Value = refMarkerAbsPosition;
                m_xScalePerDiv.Value = (markerAbsPosition - refMarkerAbsPosition) / 10;
            }
            else
            {
                m_xRefLevel.Value = markerAbsPosition;
                m_xScalePerDiv.Value = (refMarkerAbsPosition - markerAbsPosition) / 10;
            }
        }

        /// <summary>
        /// Copies the marker's Y value into the SCPI Y array at the same zero-based index.
        /// </summary>
        public void SyncYSCPIandValue(int mkr)
        {
            var markerLevelDataArray = _dataDictionary["MarkerYValue"] as IDoubleParameterArray;
            var markerScpiLevelDataArray = _dataDictionary.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerYScpi);
            (markerScpiLevelDataArray[mkr]).Value = ((IDoubleParameter)markerLevelDataArray[mkr]).Value;

        }

        /// <summary>
        /// Caches the trace array and sets the window bounds; m_stopTime here holds the
        /// ten-division span without the reference added.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_stopTime = m_xScalePerDiv.Value * 10;
            m_startTime = m_xRefLevel.Value;
        }

        /// <summary>
        /// Returns the trace sample at the marker time, or NaN when the marker is off, the trace is
        /// empty, the time lies outside zero through the maximum duration, or the index lies
        /// outside the trace. Example: length 1000, segment 400, time 0.015 and 0.0001 per sample
        /// give index 1000-400+150+1 = 751.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            //determines y value of marker
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_resultTraceArray = (SAListParameterArray<float>)_dataDictionary[NameStrings.DataTrace];
            m_danMaxDuration = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[NameStrings.MeasTime];
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];

            // Overwrites any window set by callers such as GetMarkerScpiY, so later checks see
            // zero through the maximum duration.
            m_startTime = 0;
            m_stopTime = m_danMaxDuration.Value;

            ListValue traceList = m_resultTraceArray[GetMarkerTrace(index)].Value;
            if (!GetMarkerState(index) || (traceList.Length == 0))
            {
                return Double.NaN;
            }
            else
            {
                Double delta;
                double currentPos = 0;
                double xIndex = GetMarkerAbsXPosition(index);
                // When this fails currentPos stays 0, which passes the bounds check and reads
                // sample 0 if the time is in range.
                if ((xIndex != m_stopTime) && (m_currentSegment[0].Value > (xIndex / m_usedCaptureTime.Value)))
                {
                    currentPos = traceList.Length - m_currentSegment[0].Value +
                        (xIndex / m_usedCaptureTime.Value) + 1;
                }
                if ((HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime, m_stopTime)) &&
                    (currentPos >= 0) &&
                    (currentPos < traceList.Length))
                {
                    // Rounds the fractional index to the nearest sample.
                    delta = Convert.ToDouble(traceList[(int)(Math.Round(currentPos))]);
                }
                else
                {
                    delta = Double.NaN;
                }
                return delta;
            }
        }

        /// <summary>
        /// Normal markers report their sample value; delta markers report the difference from their
        /// reference marker only when both lie in the visible window; other types give NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {

            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            // This window is used by the range checks below; the GetMarkerAbsYPosition calls run
            // after those checks and reset it.
            m_startTime = m_xRefLevel.Value;
            m_stopTime = m_xRefLevel.Value + (m_xScalePerDiv.Value * 10);


            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYPosition(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int refMarker = GetMarkerReference(index) - 1;
                if ((HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime, m_stopTime)) &&
                    (HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(refMarker), m_startTime, m_stopTime)))
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refMarker);
                else
                    return Double.NaN;
            }
            return double.NaN;
        }

        /// <summary>
        /// Delta markers report time relative to their one-based reference marker; every non-normal
        /// type takes this branch.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            else
            {
                int refMarker = GetMarkerReference(index) - 1;
                return (GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refMarker));
            }       
        }

        /// <summary>
        /// Returns the rounded trace index of the marker time, using the mapping of
        /// GetMarkerAbsYPosition, or NaN when the marker is off or the index lies outside 0 to
        /// length-1. It reads m_resultTraceArray as cached by InitializeLocal or an earlier call.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[NameStrings.MeasTime];

            if (!GetMarkerState(index))
            {
                return Double.NaN;
            }

            double xindex = ((float)((ListValue)m_resultTraceArray[GetMarkerTrace(index)].Value).Length -
                                      m_currentSegment[0].Value) +
                                      (GetMarkerAbsXPosition(index) / m_usedCaptureTime.Value) + 1;
            if (xindex > ((float)((ListValue)m_resultTraceArray[GetMarkerTrace(index)].Value).Length - 1) || xindex < 0)
                return Double.NaN;
            else
                return Math.Round(xindex);
        }

        /// <summary>
        /// Places a new marker at the middle of the ten visible divisions, using the cached
        /// reference and scale.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return (m_xScalePerDiv.Value * 5)
                                + m_xRefLevel.Value;
        }

        /// <summary>
        /// Maps an index linearly over zero through the maximum duration in length-1 steps.
        /// Example: duration 10 over 1001 samples gives 0.01 per index, so index 250 maps to 2.5.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_danMaxDuration = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);

            ListValue traceList = ((ListValue)m_resultTraceArray[GetMarkerTrace(markerIndex)].Value);
            double currentSpan;

            m_startTime = 0;
            m_stopTime = m_danMaxDuration.Value;
            int arraySize = traceList.Length;
            currentSpan = ((m_stopTime - m_startTime) / (arraySize - 1));

            return m_startTime + ((currentSpan) * (xIndex));
        }

    }

}
