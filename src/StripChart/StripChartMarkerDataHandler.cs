/*
 * Places and moves strip chart markers over a history trace whose points run from minus the
 * maximum duration up to time zero, converting between a marker's time and its point index in that
 * trace. The peak, next-lower and minimum searches scan only the points of the visible window,
 * which ends at the X reference level and spans ten divisions, and they write the found index back
 * to the marker. The zoom methods narrow that window around a marker by a factor of ten and push
 * the previous scale and reference onto arrays in the data dictionary; previous-zoom pops one
 * level and zoom-off pops all of them. Nearly every method re-reads its parameters from the
 * dictionary into fields, so m_startTime and m_stopTime are shared scratch values whose meaning
 * depends on which method last set them.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// Marker positions are times in the units of the X parameters. The public search and zoom
    /// methods take 1-based marker numbers and subtract one, while the overrides take 0-based
    /// indices.
    /// </summary>
    public class StripChartMarkerDataHandler : MarkerDataHandlerBase
    {
        private StripChartMeasurement m_schMeas;
        protected SAListParameterArray<float> m_resultTraceArray;
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        protected ITimeParameter m_usedCaptureTime;
        protected ITimeParameter m_schMaxDuration;

        protected IIntParameter m_acqPoints;

        protected IIntParameter m_markerZoomNum;
        protected IDoubleParameterArray m_prevXScalePerDiv;
        protected IDoubleParameterArray m_prevXRef;
        private double m_startTime;
        private double m_stopTime;
        private IIntParameterArray m_currentSegment;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// The marker count comes from MarkerStateFactory. The service provider must already supply
        /// a resource manager factory, because its result is used without a null check.
        /// </summary>
        public StripChartMarkerDataHandler(IMeasurement theMeas, IDataDictionary data)
            : base(MarkerStateFactory.c_NumberOfMarkers, data)
        {
            // The as cast leaves m_schMeas null when the measurement is of another type.
            m_schMeas = theMeas as StripChartMeasurement;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

        }
        /// <summary>
        /// Turns the marker on if needed and moves it to the highest nonzero point of its trace
        /// inside the visible window. When every point there is zero, the index stays unchanged.
        /// Exceptions, including an invalid cast of the trace entry, end in a message box.
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            IMarkerYParameterArray yArray = _dataDictionary["MarkerY"] as IMarkerYParameterArray;

            // Parameters are fetched on every call, so the window uses the current settings.
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[BriroDor.Names.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            try
            {
                int markerIndex = scpiIndex - 1;

                if (!GetMarkerState(markerIndex))
                    MarkerStateDataArray[markerIndex].Value = true;
                
                var resultTraceArray = (SAListParameterArray<float>)_dataDictionary[NameStrings.DataTrace];
               
                if (resultTraceArray == null)
                    return;
                
                ListValue tempValue = resultTraceArray[GetMarkerTrace(markerIndex)].Value;
                if (tempValue.Length != 0)
                {
                    float  max = float.MinValue;
                    int maxindex = -1;
                    // The right bound counts back from the newest point by the X reference in
                    // capture-time steps, truncated toward zero. For example, 1000 points, a
                    // reference of -2 s and a 0.01 s capture time give 1000 + (-200) = 800, so the
                    // scan stops before point 800.
                    int right = tempValue.Length + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                    // The left bound lies ten divisions earlier and is clamped at 0; with 1 s per
                    // division, 800 - 1000 is negative, so left becomes 0.
                    int left = Math.Max(0, right - (int)(10.0 * m_xScalePerDiv.Value / m_usedCaptureTime.Value));
                    for (int i = left; i < right; i++)
                    {
                        // Zero values are skipped as unfilled points, and the strict comparison
                        // keeps the earliest of equal maxima.
                        if ((float)tempValue[i] > max && (float)tempValue[i] != 0)
                        {
                            max = (float)tempValue[i];
                            maxindex = i;
                        }
                    }

                    if (maxindex != -1)
                    {
                        MarkerXIndexDataArray[markerIndex].Value = maxindex;
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure in the search is shown in a dialog box instead of propagating.
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Moves the marker to the largest nonzero value strictly below its current value within
        /// the visible window, which steps down through distinct levels. It does nothing if the
        /// trace is missing or the marker's index is NaN.
        /// </summary>
        public void MarkerNextLower(int scpiIndex)
        {

            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[BriroDor.Names.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            int markerIndex = scpiIndex - 1;

            if (!GetMarkerState(markerIndex))
                MarkerStateDataArray[markerIndex].Value = true;
            IListParameterArray yArray = _dataDictionary[NameStrings.DataTrace] as IListParameterArray;
            if (yArray == null)
                return;

            // GetMarkerXIndex also reloads m_xScalePerDiv, so the window below uses the current
            // scale. It returns NaN when the marker lies outside the trace.
            if (double.IsNaN(GetMarkerXIndex(markerIndex)))
                return;


            ListValue yParamValue = yArray[GetMarkerTrace(markerIndex)].Value;
            if (yParamValue.Length != 0)
            {
                
                // startX is the marker's current level, and points equal to it are excluded by the
                // strict comparison below.
                float startX = (float)yParamValue[(int)GetMarkerXIndex(markerIndex)];
                float max = float.MinValue;
                int maxindex = -1;
                int right = yParamValue.Length + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                int left = Math.Max(0, right - (int)(10.0 * m_xScalePerDiv.Value / m_usedCaptureTime.Value));
                for (int i = left; i < right; i++)
                {
                    if ((float)yParamValue[i] < startX && (float)yParamValue[i] > max && (float)yParamValue[i] != 0)
                    {
                        max = (float)yParamValue[i];
                        maxindex = i;
                    }
                }

                if (maxindex != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = maxindex;
                }
            }
        }



        /// <summary>
        /// Turns the marker on if needed and moves it to the lowest nonzero point of its trace
        /// within the visible window; if no such point exists, the index is unchanged.
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {

            // m_xScalePerDiv is not reloaded in this method, so the window width uses the value
            // last stored by InitializeLocal or another method.
            m_currentSegment = (IIntParameterArray)_dataDictionary[NameStrings.CurrentSegment];
            m_acqPoints = (IIntParameter)_dataDictionary[NameStrings.AcqPoints];
            m_usedCaptureTime = (ITimeParameter)_dataDictionary[BriroDor.Names.MeasTime];
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            int markerIndex = scpiIndex - 1;

            if (!GetMarkerState(markerIndex))
                MarkerStateDataArray[markerIndex].Value = true;
            IListParameterArray yArray = _dataDictionary[NameStrings.DataTrace] as IListParameterArray;
            if (yArray == null)
                return;

            ListValue yParamValue = yArray[GetMarkerTrace(markerIndex)].Value;
            if (yParamValue.Length != 0)
            {

                float min = float.MaxValue;

                int minindex = -1;
                int right = yParamValue.Length + (int)(m_xRefLevel.Value / m_usedCaptureTime.Value);
                int left = Math.Max(0, right - (int)(10.0 * m_xScalePerDiv.Value / m_usedCaptureTime.Value));
                for (int i = left; i < right; i++)
                {
                   
                        // Like max and next-lower, zeros are excluded here, so an unfilled
                        // point is not picked as the minimum.
                        if ((float)yParamValue[i] < min && (float)yParamValue[i] != 0)
                        {
                            min = (float)yParamValue[i];
                            minindex = i;
                        }
                }

                if (minindex != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = minindex;
                }
            }
        }
 
   

        /// <summary>
        /// Marker Zoom
        /// </summary>
        /// <param name="index">marker number</param>
        public void MarkerZoom(int index)
        {
            //Zoom
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_markerZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            m_prevXRef = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
            m_prevXScalePerDiv = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

            if (!GetMarkerState(index - 1))
                MarkerStateDataArray[index - 1].Value = true;

            double tempMarkerX = GetMarkerAbsXPosition(index - 1);
            // Zooming is allowed only while a tenth of the current scale is still at or above the
            // parameter's minimum; otherwise an error message is posted and nothing changes.
            if (m_xScalePerDiv.MinValue <= m_xScalePerDiv.Value / 10.0)
            {
                // The current scale and reference are saved into slot MarkerZoomNum before the
                // count is incremented, so slot 0 keeps the settings from before the first zoom.
                m_prevXScalePerDiv[m_markerZoomNum.Value].Value = m_xScalePerDiv.Value;
                m_prevXRef[m_markerZoomNum.Value].Value = m_xRefLevel.Value;

                m_markerZoomNum.Value++;
                // The new reference uses the old scale, so it must be set before the scale is
                // divided. A marker at -30 s with 10 s per division gives a reference of -25.02 s
                // and then 1 s per division, which puts the marker near the middle of the window.
                m_xRefLevel.Value = tempMarkerX + m_xScalePerDiv.Value / 2.0 - 0.02;
                m_xScalePerDiv.Value = m_xScalePerDiv.Value / 10.0;
            }
            else
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                if (messageService != null)
                    messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, ApplicationResourceHelper.GetMessage(CommonResources.CantZoomInFarther));
            }
        }
        /// <summary>
        /// Undoes one zoom level by decrementing the count and restoring that slot's saved
        /// reference and scale; at count 0 it does nothing.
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
        /// Returns to the settings saved in slot 0 before the first zoom and clears the count,
        /// whatever the zoom depth; at count 0 nothing changes.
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
                m_xRefLevel.Value = m_prevXRef[0].Value;
                m_xScalePerDiv.Value = m_prevXScalePerDiv[0].Value;
            }

        }
        /// <summary>
        /// Fits the marker and its reference marker into the ten divisions: the later time becomes
        /// the X reference and the gap divided by ten becomes the scale. Markers at -8 s and -3 s
        /// give a reference of -3 s and 0.5 s per division.
        /// </summary>
        public void MarkerDeltaToSpan(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);

            double tempMarkerX = GetMarkerAbsXPosition(index - 1);
            // GetMarkerReference returns a 1-based marker number, hence the subtraction.
            double tempMarkerX2 = GetMarkerAbsXPosition(GetMarkerReference(index-1) - 1);
            if (tempMarkerX > tempMarkerX2)
            {
                m_xRefLevel.Value = tempMarkerX;
                m_xScalePerDiv.Value = (tempMarkerX - (tempMarkerX2)) / 10.0;
            }
            else
            {
                m_xRefLevel.Value = tempMarkerX2;
                m_xScalePerDiv.Value = (tempMarkerX2 - (tempMarkerX)) / 10.0;
            }
        }
        /// <summary>
        /// Copies one marker's Y value into the SCPI Y array; mkr is used as an index directly,
        /// with no 1-based adjustment.
        /// </summary>
        public void SyncYSCPIandValue(int mkr)
        {
            IDoubleParameterArray yArray = _dataDictionary["MarkerYValue"] as IDoubleParameterArray;
            IAmplitudeParameterArray yScpi = _dataDictionary.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerYScpi);
            yScpi[mkr].Value = yArray[mkr].Value;
        }

        /// <summary>
        /// Caches the trace array and X parameters after the base setup; GetMarkerXIndex and
        /// MarkerAbsXFromXIndex read the m_resultTraceArray set here.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            // These bounds hold only until a conversion method overwrites them with the history
            // range.
            m_startTime = -(m_xScalePerDiv.Value * 10);
            m_stopTime = -m_xRefLevel.Value;
        }

        #region Implementation of MarkerDataHandlerBase
        /// <summary>
        /// Returns the trace value under the marker, or NaN when the marker is off, the trace is
        /// empty, or its time falls outside the history range.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_resultTraceArray = (SAListParameterArray<float>)_dataDictionary[NameStrings.DataTrace];
            m_schMaxDuration = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
            // The trace covers the whole history, from minus the maximum duration up to time zero.
            m_startTime = -m_schMaxDuration.Value;
            m_stopTime = 0;

            // The trace is indexed before the state check, so GetMarkerTrace must yield a valid
            // trace even for a marker that is off.
            ListValue  resultSchTrace = m_resultTraceArray[GetMarkerTrace(index)].Value;
            if (!GetMarkerState(index) || resultSchTrace.Length == 0)
                return Double.NaN;
            Double retVal;
            double pixel = 0;
            double position = GetMarkerAbsXPosition(index);
            if (position != m_startTime)
            {
                // Maps time linearly to a point; 1001 points, a 100 s maximum duration and a
                // marker at -25 s give 1000 * 75 / 100 = 750. A marker exactly at the start keeps
                // pixel 0.
                pixel=(resultSchTrace.Length - 1) * (position - m_startTime) / (m_stopTime - m_startTime);
            }
            if (MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime, m_stopTime))
            {
                // The pixel is rounded to the nearest point and read only after the time range
                // check.
                retVal = Convert.ToDouble(resultSchTrace[(int)Math.Round(pixel)]);                
            }
            else
            {
                retVal = Double.NaN;
            }

            return retVal;
        }

        /// <summary>
        /// For a normal marker, returns its own value; for a delta marker, returns the difference
        /// from its reference when both lie in the visible window; for any other type, returns NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            // The range checks below use the visible window from 10 divisions before the reference
            // level to the reference level.
            m_startTime = m_xRefLevel.Value - (m_xScalePerDiv.Value * 10);
            m_stopTime = m_xRefLevel.Value;

            if (GetMarkerType(index).Equals(MarkerType.Normal) )//Marker
            {
                // A normal marker skips the visible-window check. GetMarkerAbsYPosition tests the
                // full history instead and replaces m_startTime and m_stopTime.
                return GetMarkerAbsYPosition(index);
            }

            if (GetMarkerType(index).Equals(MarkerType.Delta)) //Delta
            {
                int reference = GetMarkerReference(index) - 1;

                if ((MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime, m_stopTime))
                    && (MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(reference), m_startTime, m_stopTime)))
                {
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(reference);
                }
                return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Normal markers report their absolute time, and every other type reports the time
        /// difference to its reference marker, with no window check.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)//Marker
            {
                return GetMarkerAbsXPosition(index);
            }
            int reference = GetMarkerReference(index) - 1;
            return (GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(reference));
        }

        /// <summary>
        /// Converts the marker time to a rounded point index over the full history; 1001 points
        /// over 100 s give a 0.1 s step, so -25 s maps to 750. It returns NaN if the marker is off
        /// or the index falls outside 0 to length minus one.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
            m_startTime = -m_schMaxDuration.Value;
            m_stopTime = 0;
            if (!GetMarkerState(index))
                return Double.NaN;
            // m_resultTraceArray is not reloaded here; it comes from InitializeLocal or the last
            // GetMarkerAbsYPosition call.
            double length = (float)m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double steptime = (m_stopTime - m_startTime) / (length-1);
            double val = (GetMarkerAbsXPosition(index) - m_startTime) / steptime;
            if (val > (length-1) || val < 0)
                return Double.NaN;
            return Math.Round(val);
        }       
        #endregion

        /// <summary>
        /// Returns the middle of the visible window, five divisions before the reference; a
        /// reference of 0 s with 2 s per division gives -10 s.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return m_xRefLevel.Value - m_xScalePerDiv.Value*5.0;
        }

        /// <summary>
        /// Works as the inverse of GetMarkerXIndex, without rounding or a range check; index 750
        /// with a 0.1 s step from -100 s gives -25 s.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
            m_startTime = -m_schMaxDuration.Value;
            m_stopTime = 0;

            double length = (float)m_resultTraceArray[GetMarkerTrace(markerIndex)].Value.Length;
            double steptime = (m_stopTime - m_startTime) / (length -1);

            return (m_startTime + steptime * xIndex);
        }
    }
}
