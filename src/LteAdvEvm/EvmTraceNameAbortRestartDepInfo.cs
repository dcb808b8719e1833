/*
 * Restarts the measurement after a trace-name related change, but only when it runs continuously
 * or averages. The two constructors let the superiors be given either as types or as dependency
 * names.
 */
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class EvmTraceNameAbortRestartDepInfo : DependencyInfo
    {
        protected IMeasurement m_theMeas;

        public EvmTraceNameAbortRestartDepInfo(IMeasurement meas, System.Type[] superiors) :
            base(superiors)
        {
            m_theMeas = meas;
        }

        public EvmTraceNameAbortRestartDepInfo(IMeasurement meas, string[] superiors) :
            base(superiors)
        {
            m_theMeas = meas;
        }

        public override void Adjust()
        {
            // A single, non-averaged measurement is not restarted; it uses the new setting on its
            // next run.
            if (m_theMeas.ContinuousMode.Value == true || m_theMeas.AverageState.Value == true)
            {
                m_theMeas.AbortAndRestart();
            }
        }
    }
}
