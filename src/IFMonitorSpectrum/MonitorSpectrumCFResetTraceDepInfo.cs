using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// Runs after EMICenterFrequencyUIDepInfo, so a center frequency change has already been
    /// settled in the UI before the traces are reset or kept.
    /// </summary>
    public class MonitorSpectrumCFResetTraceDepInfo : DependencyInfo
    {
        readonly MonitorSpectrumMeasurement m_theMeasurement;

        IFrequencyParameter m_centerFrequency;

        private static System.Type[] m_superiors = new[] {
            typeof(EMICenterFrequencyUIDepInfo)
        };

        public MonitorSpectrumCFResetTraceDepInfo(MonitorSpectrumMeasurement aMeasurement)
            : base(m_superiors)
        {

            m_theMeasurement = aMeasurement;

            m_centerFrequency = m_theMeasurement.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        public override void Adjust()
        {

            //if continuous mode is on, then we would only want to clear traces if user crossed the 3.6GHz boundary
            if ((m_theMeasurement.ContinuousMode as IBooleanParameter).Value == true)
            {
                // Both sides of the 3.6e9 split compare with <= and >, so exactly 3.6e9 counts as
                // below. A move from 3.0e9 to 3.6e9 keeps the traces, while a move from 3.6e9 to
                // 3.7e9 restarts.
                if (//Center Frequency Value is below 3.6GHz and Center Frequency previous value is 
                    //also below 3.6GHz
                    ((m_centerFrequency.Value <= 3.6e9 &&
                    (m_centerFrequency.PreviousValue <= 3.6e9)) ||

                    //Center Frequency Value is above 3.6GHz and Center Frequency previous value 
                    //is also above 3.6GHz
                    m_centerFrequency.Value > 3.6e9 &&
                    (m_centerFrequency.PreviousValue > 3.6e9)))
                {

                    // The frequency stayed on one side of 3.6e9 in continuous mode, so only the
                    // trace state is reset and the measurement is not aborted.
                    m_theMeasurement.ResetTraceStateWhenCFChanged();
                }
                else//else we would want to reset the trace regardless
                {
                    m_theMeasurement.AbortAndRestart();
                }
            }
            else//else we would want to reset the trace regardless
            {
                // Outside continuous mode every center frequency change aborts and restarts,
                // whatever the old and new values are.
                m_theMeasurement.AbortAndRestart();
            }
        }
    }
}
