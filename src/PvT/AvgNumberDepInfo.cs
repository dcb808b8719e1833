/*
 * Wraps the "Average Number" integer parameter; it is one of PvTRestartDepInfo's default
 * superiors, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        {
        }
    }
}
