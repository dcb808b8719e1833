/*
 * Aborts and restarts the measurement when the "_EnforceAutoAtten" flag is true at its first
 * change. The constructor binds the flag and passes it to the base without the data dictionary. It
 * then keeps the flag and the measurement for FirstChange.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class EnforceAutoAttenDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_EnforceAutoAtten;

        private readonly MeasurementBase m_theMeasurement;

        public EnforceAutoAttenDepInfo(IDataDictionary data, MeasurementBase aMeasurement)
            : base(DicUtil.SafeBind(data, "_EnforceAutoAtten",
                               typeof(IBooleanParameter)) as IBooleanParameter)
        {
            // Reads the bound parameter back from the base's _externalObj instead of looking it up
            // a second time.
            m_EnforceAutoAtten = (IBooleanParameter)_externalObj;
            m_theMeasurement = aMeasurement;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            //Restart measurement if auto attenuation is flagged
            if (m_EnforceAutoAtten.Value)
            {
                m_theMeasurement.AbortAndRestart();
            }
        }
    }
}
