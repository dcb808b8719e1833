/*
 * Computes marker readouts for a time-domain trace by mapping a marker's time position linearly
 * onto point indices between the start and stop values, which come from the "Start Frequency" and
 * "Stop Frequency" dictionary entries. The Y value is read from the nearest point of the marker's
 * trace in ResultTraceArray, and delta markers subtract the values of their reference marker.
 * Every property re-reads the dictionary on each access, and each public method locks
 * DataObject.SyncRoot. Calls nested inside that lock, such as GetMarkerScpiY calling
 * GetMarkerAbsYPosition, re-enter the same monitor on the same thread without blocking.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class MarkerDataHandlerTimeDomain : MarkerDataHandlerBase
    {
        protected virtual IListParameterArray m_resultTraceArray
        {
            get
            {
                return _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            }
        }

        protected virtual IDoubleParameter m_startTime
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameter>("Start Frequency");
            }
        }

        protected virtual IDoubleParameter m_stopTime
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameter>("Stop Frequency");
            }
        }

        public MarkerDataHandlerTimeDomain(int markerCount, IDataDictionary dic) : base(markerCount, dic) { }
        
        public override double GetMarkerAbsYPosition(int index)
        {
          lock (DataObject.SyncRoot)
          {
            // Marker trace numbers are 1-based, so trace 1 is element 0 of the array.
            ListValue traceData = ((IParameter<ListValue>)m_resultTraceArray[GetMarkerTrace(index) - 1]).Value;
            if (!GetMarkerState(index) || traceData.Length == 0)
              return double.NaN;
            double markerValue;
            double xOffset = 0;
            double position = GetMarkerAbsXPosition(index);
            if (position != m_startTime.Value)
            {
              // Example: with 101 points, start 0 s and stop 1 ms, a marker at 0.25 ms gives 100 *
              // 0.25 / 1 = 25. A marker exactly at the start keeps the offset at 0.
              xOffset = (traceData.Length - 1) * (position - m_startTime.Value) / (m_stopTime.Value - m_startTime.Value);
            }
            if (HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime.Value, m_stopTime.Value))
            {
              // Rounds to the nearest trace point, so 25.4 reads point 25 and 25.6 reads point 26.
              markerValue = Convert.ToDouble(traceData[(int)Math.Round(xOffset)], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
              markerValue = double.NaN;
            }
            return markerValue;
          }
        }

        public override double GetMarkerScpiY(int index)
        {
          lock (DataObject.SyncRoot)
          {
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
              return GetMarkerAbsYPosition(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
              // Reference marker numbers are 1-based, so one is subtracted to get the marker
              // index.
              int refIndex = GetMarkerReference(index) - 1;
              if (HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), m_startTime.Value, m_stopTime.Value) &&
                  HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(refIndex), m_startTime.Value, m_stopTime.Value))
              {
                // The delta is the difference of the two absolute Y readings, so it is NaN
                // whenever either reading is NaN.
                return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
              }
              else
              {
                return double.NaN;
              }
            }
            else
            {
              return double.NaN;
            }
          }
        }

        public override double GetMarkerScpiX(int index)
        {
          lock (DataObject.SyncRoot)
          {
            // Every marker type other than Normal reports a time difference here, whereas
            // GetMarkerScpiY returns NaN for types other than Normal and Delta.
            if (GetMarkerType(index) == MarkerType.Normal)
            {
              return GetMarkerAbsXPosition(index);
            }
            else
            {
              int refIndex = GetMarkerReference(index) - 1;
              return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
            }
          }
        }

        public override double GetMarkerXIndex(int index)
        {
          lock (DataObject.SyncRoot)
          {
            if (!GetMarkerState(index))
              return double.NaN;

            int length = ((IParameter<ListValue>)m_resultTraceArray[GetMarkerTrace(index) - 1]).Value.Length;
            double timeSpan = m_stopTime.Value - m_startTime.Value;

            // Gives a fractional point index: with 101 points over 0 to 1 ms, a marker at 0.255 ms
            // gives 25.5. Positions past either end produce NaN.
            double xIndex = (GetMarkerAbsXPosition(index) - m_startTime.Value) / (timeSpan / ((length - 1)));

            if ((xIndex > length - 1) || (xIndex < 0))
              return double.NaN;

            return xIndex;
          }
        }
        
        protected override double MarkerDefaultPosition()
        {
          // New markers are placed at the midpoint of the time span.
          return (m_startTime.Value + m_stopTime.Value) / 2;
        }

        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
          lock (DataObject.SyncRoot)
          {
            int length = ((IParameter<ListValue>)m_resultTraceArray[GetMarkerTrace(markerIndex) - 1]).Value.Length;
            double timeSpan = m_stopTime.Value - m_startTime.Value;
            // Inverse of GetMarkerXIndex: with 101 points over 0 to 1 ms the step is 10 us, so
            // xIndex 25 maps to 0.25 ms.
            double timeResolution = timeSpan / (double)(length - 1);

            return m_startTime.Value + (timeResolution * xIndex);
          }
        }
    }
}
