/*
 * Wraps the "PvT_BurstSlopeThreshold" double parameter; PvTRestartDepInfo lists it as a default
 * superior, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class BurstSlopeThresholdDepInfo : DataObjDepInfo
   {
        public BurstSlopeThresholdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("PvT_BurstSlopeThreshold"), data)
        {

        }
    }
}
