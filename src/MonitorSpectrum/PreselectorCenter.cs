/*
 * Runs a preselector centering alignment synchronously. It takes a frequency from the selected
 * marker, passes it to a physics alignment request and restarts the measurement. It then blocks
 * until the completion callback stores the returned adjustment and signals m_wait. The handle is
 * reset before each request and set only by PreselectorCenterCompleted, so DoPreselectorCenter
 * waits until that callback runs.
 */
using System;

using BriroDor.InstInterfaces;
using Agilent.SAPhysics.Alignment;
using Agilent.SAPhysics;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using Agilent.SAPhysics.CompatibleSources;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class PreselectorCenter
    {
        BriroDor.Application.MeasurementBase m_meas;
        IDataDictionary m_state;
        System.Threading.ManualResetEvent m_wait;

        public PreselectorCenter(BriroDor.Application.MeasurementBase meas)
        {
            m_meas = meas;
            m_state = meas.DataDictionary;
            // Created signaled, so there is nothing to wait for until DoPreselectorCenter resets
            // it.
            m_wait = new System.Threading.ManualResetEvent(true);
        }

        public void DoPreselectorCenter()
        {
            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            Agilent.Physics.PhysicsRequestFactory factory =
                (Agilent.Physics.PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory;
            AlignmentRequest alignment = (AlignmentRequest)factory.ConstructAlignment("PreselectorCenterAlgorithm");
            
            // The peak search runs before the request is processed, and the marker frequency
            // becomes the single data element.
            alignment.Data = new double[1] { PreselectorCenterPeakSearch() };
            
            // Reset happens before the handler is attached and Process is called, so only the
            // completion of this request can release the wait below.
            m_wait.Reset();
            alignment.Complete += Agilent.SAPhysics.CompatibleSources.EventShim.Create(new CompleteEventHandler(PreselectorCenterCompleted));
            alignment.Process(false);

            m_meas.AbortAndRestart();
            m_wait.WaitOne();
        }

        /// <summary>
        /// Uses the 1-based SelectedMarker and triggers a measurement peak search when the marker
        /// type is PeakSearch or its X lies outside the displayed span.
        /// </summary>
        public double PreselectorCenterPeakSearch()
        {
            IIntParameter selectedMarker = m_state["SelectedMarker"] as IIntParameter;
            IEnumParameterArray typeArray = m_state["MarkerTypeEnum"] as IEnumParameterArray;
            IDoubleParameterArray absXArray = m_state["MarkerAbsX"] as IDoubleParameterArray;
            IDoubleParameter absX = absXArray[selectedMarker.Value - 1] as IDoubleParameter;

            bool delta = false;
            if ((MarkerType)typeArray[selectedMarker.Value - 1].Value == MarkerType.PeakSearch)
            {
                delta = true;
            }
            else
            {
                IFrequencyParameter center = m_state["Center Frequency"] as IFrequencyParameter;
                IFrequencyParameter span = m_state["Span"] as IFrequencyParameter;
                // Example: center 1 GHz and span 100 MHz give 950 MHz to 1050 MHz; a marker at
                // 1.06 GHz triggers the peak search.
                if (center.Value - span.Value / 2 > absX.Value)
                {
                    delta = true;
                }
                if ((center.Value + span.Value / 2) < absX.Value)
                {
                    delta = true;
                }
            }
            if (delta)
            {
                ((MonitorSpecMeasurement)m_meas).MarkerPeakSearch();
            }
            // absX.Value is read after any peak search, not captured before it.
            return absX.Value;
        }

        public void PreselectorCenterCompleted(Object sender, Object obj)
        {
            CompleteEventArgs args;
            args = (CompleteEventArgs)obj;
            // Data that is not a double array leaves Preselector Adjust unchanged, but the wait is
            // still released.
            if (args.Data is double[])
            {
                double preselectorAdjust = ((double[])args.Data)[0];
                IFrequencyParameter freqParameter = m_state.SafeGet<IFrequencyParameter>("Preselector Adjust");
                freqParameter.Value = preselectorAdjust;
            }
            m_wait.Set();
        }
    }
}
