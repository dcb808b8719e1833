/*
 * Holds the published results of the noise figure uncertainty calculation: three scalar
 * uncertainties and three per-point traces, each bound to a named parameter taken from the data
 * dictionary. UpdateResults copies the scalars from a finished calculation. Traces are built in
 * three private float buffers in a fixed order: ResetSweepResults sizes them and fills them with
 * NaN, AddSweepResult writes one point at a time, and UpdateSweepResults publishes them and raises
 * TracesUpdated. The buffers get their storage only when the array manager observer raises
 * AllocateArraySegments.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NFUncertCalResults : IUncertCalcResults
    {
        #region IUncertCalResults Implementation

        /// <summary>
        /// Raised only from UpdateSweepResults, after all three trace parameters hold the new
        /// values; ResetSweepResults publishes NaN traces without raising it.
        /// </summary>
        public event EventHandler TracesUpdated;

        public IDoubleParameter UserCalUncertainty
        {
            get { return m_UserCalUncertainty; }
        }

        public IDoubleParameter IntCalUncertainty
        {
            get { return m_IntCalUncertainty; }
        }

        public IDoubleParameter UnCalUncertainty
        {
            get { return m_UnCalUncertainty; }
        }

        public SAListParameter<float> UserCalUncertaintyTrace
        {
            get { return m_UserCalUncertaintyTrace; }
        }

        public SAListParameter<float> IntCalUncertaintyTrace
        {
            get { return m_IntCalUncertaintyTrace; }
        }

        public SAListParameter<float> UnCalUncertaintyTrace
        {
            get { return m_UnCalUncertaintyTrace; }
        }

        /// <summary>
        /// Written by the calculator from its own int-cal validity check; nothing in this class
        /// reads it.
        /// </summary>
        public bool IntCalValid { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Capacity requested for each trace buffer at allocation; the working length is set later
        /// by ResetSweepResults.
        /// </summary>
        private readonly int MaxTraceLength = 501;

        private IDoubleParameter m_UserCalUncertainty;
        
        private IDoubleParameter m_IntCalUncertainty;
        
        private IDoubleParameter m_UnCalUncertainty;

        private SAListParameter<float> m_UserCalUncertaintyTrace;
        
        private SAListParameter<float> m_IntCalUncertaintyTrace;
        
        private SAListParameter<float> m_UnCalUncertaintyTrace;
        
        // sweep data for trace update
        private ArraySegmentEx<float> m_UserCalUncertaintyArraySegEx = new ArraySegmentEx<float>();
        
        private ArraySegmentEx<float> m_IntCalUncertaintyArraySegEx = new ArraySegmentEx<float>();
        
        private ArraySegmentEx<float> m_UnCalUncertaintyArraySegEx = new ArraySegmentEx<float>();

        private IArrayManagerObserverImpl m_ArrayManagerObserver;

        #endregion

        /// <summary>
        /// The user-cal scalar is bound to the RSS noise figure uncertainty entry, while the other
        /// five use the uncertainty-calc names.
        /// </summary>
        public NFUncertCalResults(IDataDictionary dic, IArrayManagerObserverImpl arrayManagerObserverImpl)
        {
            m_UserCalUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.RSSNoiseFigureUncertainty);
            m_IntCalUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.IntCalUncertainty);
            m_UnCalUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.UnCalUncertainty);
            m_UserCalUncertaintyTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcUserCalUncertaintyTrace);
            m_IntCalUncertaintyTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcIntCalUncertaintyTrace);
            m_UnCalUncertaintyTrace = dic.SafeGet<SAListParameter<float>>(NameStrings.UncertaintyCalcUnCalUncertaintyTrace);

            m_ArrayManagerObserver = arrayManagerObserverImpl;

            // A null observer is accepted, but then OnAllocateArraySegments never runs and the
            // buffers get no storage from it.
            if (m_ArrayManagerObserver != null)
            {
                m_ArrayManagerObserver.AllocateArraySegments += OnAllocateArraySegments;
            }
        }

        private void OnAllocateArraySegments(object sender, EventArgs e)
        {
            // Each trace asks for a segment of MaxTraceLength (501) floats, and the result is
            // resized to zero so no stale points appear before ResetSweepResults sets the sweep
            // length.
            m_ArrayManagerObserver.AllocSegment(m_UserCalUncertaintyArraySegEx, MaxTraceLength).Resize(0);
            m_ArrayManagerObserver.AllocSegment(m_IntCalUncertaintyArraySegEx, MaxTraceLength).Resize(0);
            m_ArrayManagerObserver.AllocSegment(m_UnCalUncertaintyArraySegEx, MaxTraceLength).Resize(0);
        }

        public void UpdateResults(INFUncertCalculation calculation)
        {
            // NaN from an invalidated or unavailable calculation passes through unchanged.
            m_UserCalUncertainty.Value = calculation.UserCalUncertainty;
            m_IntCalUncertainty.Value = calculation.IntCalUncertainty;
            m_UnCalUncertainty.Value = calculation.UnCalUncertainty;
        }

        public void UpdateSweepResults()
        {
            // Publishes whatever the buffers hold, so points not written since the last reset stay
            // NaN.
            m_UserCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_UserCalUncertaintyArraySegEx);
            m_IntCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_IntCalUncertaintyArraySegEx);
            m_UnCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_UnCalUncertaintyArraySegEx);
            OnTracesUpdated();
        }

        public void AddSweepResult(INFUncertCalculation nfUncertCalculation, int index)
        {
            // Values are narrowed from double to float; index must lie within the length set by
            // the last ResetSweepResults call.
            m_UserCalUncertaintyArraySegEx[index] = (float) nfUncertCalculation.UserCalUncertainty;
            m_IntCalUncertaintyArraySegEx[index] = (float)nfUncertCalculation.IntCalUncertainty;
            m_UnCalUncertaintyArraySegEx[index] = (float)nfUncertCalculation.UnCalUncertainty;
        }

        public void ResetSweepResults(int points)
        {
            // For an 11-point sweep each buffer becomes 11 long and every point is NaN, and those
            // NaN traces are published at once so a sweep that stops part way shows no earlier
            // values.
            m_UserCalUncertaintyArraySegEx.Resize(points);
            m_IntCalUncertaintyArraySegEx.Resize(points);
            m_UnCalUncertaintyArraySegEx.Resize(points);

            for(int i=0; i < points; i++)
            {
                m_UserCalUncertaintyArraySegEx[i] = float.NaN;
                m_IntCalUncertaintyArraySegEx[i] = float.NaN;
                m_UnCalUncertaintyArraySegEx[i] = float.NaN;
            }
            m_UserCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_UserCalUncertaintyArraySegEx);
            m_IntCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_IntCalUncertaintyArraySegEx);
            m_UnCalUncertaintyTrace.Value = ListValueUtil.GetSAListValue(m_UnCalUncertaintyArraySegEx);
        }

        protected virtual void OnTracesUpdated()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list even if a subscriber detaches in between.
            EventHandler handler = TracesUpdated;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
