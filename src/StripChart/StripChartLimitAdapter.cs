/*
 * Keeps strip-chart limit results current by reacting to events. A change to any bar-graph
 * display, amplitude or state entry re-tests just that limit and recomputes the combined result,
 * but only while the measurement is active. A ResultsChanged event from the measurement re-tests
 * every limit under the shared state lock. That event is ignored between the parent application's
 * StateRecalling and StateRecalled events.
 */
using System.Diagnostics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.MAC;

namespace BriroDor.Measurements.StripChart
{
    public class StripChartLimitAdapter
    {
        private readonly StripChartLimitHandler m_limitHandler;
        private readonly int m_numLimits;

        private IDataDictionary m_data;
        private object m_stateLock;
        private bool m_recalling;

        private StripChartMeasurement _meas;

        private IBooleanParameterArray _bargraphLimitDisplay;
        private IAmplitudeParameterArray _bargraphLimitAmplitude;
        private IBooleanParameterArray _bargraphState;

        public StripChartLimitAdapter(IDataDictionary data, StripChartMeasurement meas, IApplication parentApp, object stateLock, EventConnectionManager eventsManager)
        {
            m_data = data;
            _meas = meas;
            m_stateLock = stateLock;

            m_limitHandler = meas.LimitHandler;
            m_numLimits = m_limitHandler.Length;

            _bargraphLimitDisplay = m_data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphLimitDisplay);
            _bargraphLimitAmplitude = m_data.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.BargraphLimitAmplitude);
            _bargraphState = m_data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphState);

            // Subscribes only the first m_numLimits entries of each array, one per limit held by
            // the handler.
            for (int ii = 0; ii < m_numLimits; ii++)
            {
                eventsManager.Add(_bargraphLimitDisplay[ii], Display_ValueChanged);
                eventsManager.Add(_bargraphLimitAmplitude[ii], BargraphState_ValueChanged);
                eventsManager.Add(_bargraphState[ii], LimitAmplitude_ValueChanged);
            }

            eventsManager.Add(meas, UpdateDataResults, "ResultsChanged");

            eventsManager.Add(parentApp, OnRecalling, "StateRecalling");
            eventsManager.Add(parentApp, OnRecall, "StateRecalled");
        }

        #region private methods

        void Display_ValueChanged(object sender, System.EventArgs e)
        {
            int idx = _bargraphLimitDisplay.FindIndex(sender);
            UpdatePassFail(idx);
        }

        void BargraphState_ValueChanged(object sender, System.EventArgs e)
        {
            // Looks the sender up in the amplitude array, which is the array this handler is
            // subscribed to, so the index matches the limit that changed.
            int idx = _bargraphLimitAmplitude.FindIndex(sender);
            UpdatePassFail(idx);
        }

        void LimitAmplitude_ValueChanged(object sender, System.EventArgs e)
        {
            int idx = _bargraphState.FindIndex(sender);
            UpdatePassFail(idx);
        }

        private void UpdatePassFail(int index)
        {
            if (!_meas.IsActive)
            {
                return;
            }

            // Re-tests only the changed limit, then recomputes the per-limit flags and the
            // combined fail flag from every limit's stored result.
            m_limitHandler[index].CheckPassFail();
            m_limitHandler.CalcLimitFail();
        }

        private void UpdateDataResults(object sender, System.EventArgs e)
        {
            if (m_recalling)
                return;

            try
            {
                // Both steps run inside the lock, so the LimitFail reset, the re-tests and the
                // combined flags form one unit with respect to other holders of m_stateLock.
                lock (m_stateLock)
                {
                    m_limitHandler.Execute();
                    m_limitHandler.CalcLimitFail();
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and then rethrown, so the event source still receives
                // it.
                Trace.WriteLineIf(true, "Exception caught: " + ex.Message, "Limit Result Update");
                throw;
            }
        }
        #endregion

        private void OnRecalling(object sender, System.EventArgs e)
        {
            m_recalling = true;
        }

        private void OnRecall(object sender, System.EventArgs e)
        {
            m_recalling = false;
        }
    }
}
