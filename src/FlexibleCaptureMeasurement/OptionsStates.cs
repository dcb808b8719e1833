/*
 * Defines parameters and step helpers for a flexible capture measurement. A generic helper copies
 * a parameter array into a list parameter. Numeric step providers work out knob and step-key
 * increments for the capture time and for the X positions of RF envelope markers. A result factory
 * builds display flags, a pass/fail value and three six-slot PSD margin arrays. The marker X
 * providers look up "SelectedMarker" and a key matching the result factory's
 * actual-sample-interval parameter, then ask the marker data handler for a nearest-point count
 * that sets the step size.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.GpsaEngine;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal partial class FlexCapParameterStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Unboxes each element's Value to T, so the boxed type must be exactly T: a boxed double
        /// read as float throws InvalidCastException. An empty source array yields an empty list.
        /// </summary>
        public static void SetOffsetList<T>(IListParameter destOffsetList, IParameterArray srcOffsetArray, bool setDefault)
        {
            List<T> listOffset = new List<T>();
            foreach (IParameter offset in srcOffsetArray)
            {
                listOffset.Add((T)offset.Value);
            }
            T[] arrayMarkers = listOffset.ToArray();

            // When setDefault is true, the default and the current value are both built from the
            // same array. Otherwise only the current value changes.
            if (setDefault)
            {
                destOffsetList.DefaultValue = new ListValue(arrayMarkers);
            }
            destOffsetList.Value = new ListValue(arrayMarkers);
        }

        /// <summary>
        /// Each knob tick moves by one twentieth of the current capture time. With a 1 ms capture
        /// and 3 ticks from 2 ms, the step is 50 µs and the result is 2.15 ms. Negative ticks move
        /// down, and the result is not clamped.
        /// </summary>
        protected class CaptureTimeRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
        {
            private ITimeParameter m_CaptureTime;

            public CaptureTimeRpgProvider(ITimeParameter captureTime)
            {
                m_CaptureTime = captureTime;
            }


            public double GetNextValue(double curVal, int rawTicks)
            {                                    
                double parameterStep;
                double newVal;

                parameterStep = m_CaptureTime.Value / 20.0;
                newVal = curVal + (rawTicks * parameterStep);

                return newVal;
            }
        }
    }

    /// <summary>
    /// This StateFactory specifically applies to the Data Results
    /// </summary>
    [DesignerCategory("")]
    class FlexCapResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Parameters created by this factory. Each one has its value set to its default as soon as
        /// it is built.
        /// </summary>
        private IBooleanParameter m_updateDispalyResult;
        private IBooleanParameter m_displayResults;
        private IDoubleParameter m_passFail;

        private ITimeParameter m_BasicIQDataActualSampleInterval;  /* actual sample interval from IQ client */
        private IBooleanParameter m_PreparingStatus;

        private IDoubleParameterArray  m_basicPSDOffsetMinMargin;
        private IDoubleParameterArray m_basicPSDOffsetMinMarginLevel;
        private IDoubleParameterArray m_basicPSDOffsetMinMarginFrequency;
        /// <summary>
        /// Builds the general result parameters first, then the RF envelope ones.
        /// </summary>
        public FlexCapResultStateFactory(IDataDictionary data)
            : base("FlexCaptureResultStateFactory")
        {
            DefineDataObjectsGeneral();
            DefineRFEnvelopeObjects();
        }

        private void DefineDataObjectsGeneral()
        {
            m_updateDispalyResult = new BooleanParameter();
            m_updateDispalyResult.CustomerVisible = false;
            m_updateDispalyResult.DefaultValue = true;
            m_updateDispalyResult.Key = "UpdateDisplayResult";
            m_updateDispalyResult.SaveRecallType = SaveRecallType.Global;
            m_updateDispalyResult.Value = m_updateDispalyResult.DefaultValue;

            m_displayResults = new BooleanParameter();
            m_displayResults.CustomerVisible = true;
            m_displayResults.DefaultValue = true;
            m_displayResults.Key = "Display Results";
            m_displayResults.SaveRecallType = SaveRecallType.None;
            m_displayResults.Value = m_displayResults.DefaultValue;
            SetScpiCommand(m_displayResults, "[:SENSe]:LSEQuencer:RESults:DISPlay", true, true);

            m_passFail = new DoubleParameter();
            m_passFail.Key = "SequencePassFail";
            // The allowed range is -1 to 1, and the value starts at the -1 default.
            m_passFail.DefaultValue = -1;
            m_passFail.MinValue = -1;
            m_passFail.MaxValue = 1;
            m_passFail.Value = (double)m_passFail.DefaultValue;

            m_PreparingStatus = new BooleanParameter();  // preparing status
            m_PreparingStatus.CustomerVisible = false;
            m_PreparingStatus.DefaultValue = false;
            m_PreparingStatus.Key = "Preparing Status";
            m_PreparingStatus.SaveRecallType = SaveRecallType.Local;
            m_PreparingStatus.Value = m_PreparingStatus.DefaultValue;

            // 6 value slots are reserved for each result.
            m_basicPSDOffsetMinMargin = new DoubleParameterArray();
            // Every slot starts at -999 and is shown with two decimals.
            m_basicPSDOffsetMinMargin.DefaultValue = -999;
            m_basicPSDOffsetMinMargin.Key = "Basic PSD Min Margin";
            m_basicPSDOffsetMinMargin.Size = 6;
            m_basicPSDOffsetMinMargin.SaveRecallType = SaveRecallType.None;
            // The loop bound of 6 must match Size, or indexing goes past the slots or leaves some
            // unformatted.
            for (int i = 0; i < 6; ++i)
            {
                m_basicPSDOffsetMinMargin[i].FormatString = "{0:F2}";
                m_basicPSDOffsetMinMargin[i].Value = m_basicPSDOffsetMinMargin[i].DefaultValue;
            }

            // Same six-slot layout and -999 default as the margin array, for the level at each
            // minimum margin.
            m_basicPSDOffsetMinMarginLevel = new DoubleParameterArray();
            m_basicPSDOffsetMinMarginLevel.DefaultValue = -999;
            m_basicPSDOffsetMinMarginLevel.Key = "Basic PSD Min Margin Level";
            m_basicPSDOffsetMinMarginLevel.Size = 6;
            m_basicPSDOffsetMinMarginLevel.SaveRecallType = SaveRecallType.None;
            for (int i = 0; i < 6; ++i)
            {
                m_basicPSDOffsetMinMarginLevel[i].FormatString = "{0:F2}";
                m_basicPSDOffsetMinMarginLevel[i].Value = m_basicPSDOffsetMinMarginLevel[i].DefaultValue;
            }

            // Same six-slot layout again, for the frequency at each minimum margin.
            m_basicPSDOffsetMinMarginFrequency = new DoubleParameterArray();
            m_basicPSDOffsetMinMarginFrequency.DefaultValue = -999;
            m_basicPSDOffsetMinMarginFrequency.Key = "Basic PSD Min Margin Frequency";
            m_basicPSDOffsetMinMarginFrequency.Size = 6;
            m_basicPSDOffsetMinMarginFrequency.SaveRecallType = SaveRecallType.None;
            for (int i = 0; i < 6; ++i)
            {
                m_basicPSDOffsetMinMarginFrequency[i].FormatString = "{0:F2}";
                m_basicPSDOffsetMinMarginFrequency[i].Value = m_basicPSDOffsetMinMarginFrequency[i].DefaultValue;
            }
        }

        private void DefineRFEnvelopeObjects()
        {
            // This key is the one the marker X providers read to scale their steps. Its default is
            // 0, so until it is set, every marker step is 0.
            m_BasicIQDataActualSampleInterval = new TimeParameter();
            m_BasicIQDataActualSampleInterval.Key = "Basic IQ Data Rf Envelope Actual Sample Interval";
            m_BasicIQDataActualSampleInterval.DefaultValue = 0;
            m_BasicIQDataActualSampleInterval.SaveRecallType = SaveRecallType.Instrument;
        }
    }

    [DesignerCategory("")]
    public class FlexCapRFEnvelopeMarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// The base is given 12 markers. The loop below must use the same count so that every
        /// marker gets providers.
        /// </summary>
        public FlexCapRFEnvelopeMarkerStateFactory(FlexCapRFEnvelopeMarkerDataHandler dataHandler, IDataDictionary data)
            : base("LSEQuencer", 12, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedTimeParameterArray), FLexCapMarkerTraceType.Rfenvelope, dataHandler)
        {
            for (int i = 0; i < 12; ++i)
            {
                // Marker X
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(data, dataHandler);
                // Each marker gets its own provider instances, but they all share the same data
                // dictionary and handler. Their steps therefore follow whichever marker is
                // selected, not the marker that owns them.
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(data, dataHandler);
            }
        }
    }

    [DesignerCategory("")]
    public class MarkerXStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        private IDataDictionary m_data;
        FlexCapRFEnvelopeMarkerDataHandler m_MarkerDataHandler;
        public MarkerXStepProvider(IDataDictionary state, FlexCapRFEnvelopeMarkerDataHandler dataHandler)
        {
            m_data = state;
            m_MarkerDataHandler = dataHandler;
        }
        /// <summary>
        /// The step equals sample interval × nearest point / 10 for each count. With a 1 µs
        /// interval and 50 points, the step is 5 µs, so 2 counts from 100 µs give 110 µs.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)            
        {
            double stepValue = 0;
            int selectedMarker = (m_data["SelectedMarker"] as IIntParameter).Value;
            // SelectedMarker is 1-based, while the handler takes a 0-based index.
            int markerIndex = selectedMarker - 1;

            // Markers are calculated after the measurement is done, hence we use actual sample Interval from measurement
            if (0 > markerIndex || markerIndex > 12)
            {
                // If SelectedMarker is not valid, use first marker
                markerIndex = 0;
            }
            double iqDeltaT = (m_data["Basic IQ Data Rf Envelope Actual Sample Interval"] as IDoubleParameter).Value;
            int nearestPoint = 0;
            // Only the out value is used; any return value of GetTraceData is ignored.
            m_MarkerDataHandler.GetTraceData(markerIndex, out nearestPoint);
            // If the handler reports no positive point count, the method returns 0 instead of
            // curVal.
            if (nearestPoint > 0)
            {
                stepValue = curVal + stepCount * ((iqDeltaT * (double)nearestPoint) / 10.0);
            }
            return stepValue;
        }        
    }

    [DesignerCategory("")]
    public class MarkerXRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        protected IDataDictionary m_data;
        FlexCapRFEnvelopeMarkerDataHandler m_MarkerDataHandler;
        public MarkerXRpgProvider(IDataDictionary state, FlexCapRFEnvelopeMarkerDataHandler dataHandler)
        {
            m_data = state;
            m_MarkerDataHandler = dataHandler;
        }
        /// <summary>
        /// Follows the same lookup as MarkerXStepProvider but divides by 1000 instead of 10, so
        /// knob steps are 100 times finer than step-key steps.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double stepValue = 0;
            int selectedMarker = (m_data["SelectedMarker"] as IIntParameter).Value;
            int markerIndex = selectedMarker - 1;

            // Markers X values are calculated and ready for access once measurement is complete. Hence we use actual sample interval
            if (markerIndex < 0 || markerIndex > 12)
            {
                // If SelectedMarker is not valid, use first marker
                markerIndex = 0;
            }

            double iqDeltaT = (m_data["Basic IQ Data Rf Envelope Actual Sample Interval"] as IDoubleParameter).Value;
            int nearestPoint = 0;
            m_MarkerDataHandler.GetTraceData(markerIndex, out nearestPoint);
            if (nearestPoint > 0)
            {
                // With a 1 µs interval and 50 points, each count moves 50 ns, so 4 counts from 10
                // µs give 10.2 µs.
                stepValue = curVal + stepCount * ((iqDeltaT * (double)nearestPoint) / 1000.0);
            }
            return stepValue;
        }
    }
}
