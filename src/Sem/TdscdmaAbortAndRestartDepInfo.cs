/*
 * Aborts and restarts a measurement whenever the dependency is adjusted while the IsMeasRestart
 * flag is true.
 */
using BriroDor.Application;
using BriroDor.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;


namespace BriroDor.Measurements.Sem
{
    public class TdscdmaAbortAndRestartDepInfo : DependencyInfo
    {
        private IMeasurement m_theMeas;
        private IBooleanParameter m_isMeasRestart;

        public TdscdmaAbortAndRestartDepInfo(IMeasurement meas, IDataDictionary data, string[] superiors)
            : base(superiors)
        {
            m_theMeas = meas;
            m_isMeasRestart = data.SafeGet<IBooleanParameter>("IsMeasRestart");
        }

        public override void Adjust()
        {
            // When the flag is false, Adjust does nothing, so the measurement keeps running; the
            // flag parameter is fetched once, in the constructor.
            if (m_isMeasRestart.Value)
            {
                m_theMeas.AbortAndRestart();
            }

        }
    }
}
