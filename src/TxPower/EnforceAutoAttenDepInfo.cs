/*
 * Represents the "_EnforceAutoAtten" boolean from the data dictionary as a dependency object with
 * no superiors listed. The constructor keeps that parameter and the owning measurement, and
 * FirstChange aborts and restarts the measurement when the flag is true.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.TxPower;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    public class EnforceAutoAttenDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        public EnforceAutoAttenDepInfo(IDataDictionary data, MeasurementBase aMeasurement)
            : base(data.SafeGet<IBooleanParameter>("_EnforceAutoAtten"), data)
        {
            m_EnforceAutoAtten = data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_theMeasurement = aMeasurement;
        }

        /// <summary>
        /// First change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // A change to false leaves the running measurement alone.
            if (m_EnforceAutoAtten.Value)
            {
                m_theMeasurement.AbortAndRestart();
            }
        }

        private IBooleanParameter m_EnforceAutoAtten = null;
        private readonly MeasurementBase m_theMeasurement;
    }
}
