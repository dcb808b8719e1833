/*
 * Wraps the "Average State" boolean parameter; it is one of PvTRestartDepInfo's default superiors,
 * so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class AvgStateDepInfo : DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        {
        }
    }
}
