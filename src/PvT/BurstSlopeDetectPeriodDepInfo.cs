/*
 * Wraps the "PvT_BurstSlopeDetectPeriod" time parameter; it is one of PvTRestartDepInfo's default
 * superiors, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class BurstSlopeDetectPeriodDepInfo : DataObjDepInfo
    {
        public BurstSlopeDetectPeriodDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("PvT_BurstSlopeDetectPeriod"), data)
        {

        }
    }
}
