/*
 * Wraps the "PvT_NoiseFloor" amplitude parameter; it is one of PvTRestartDepInfo's default
 * superiors, so a change can restart the measurement.
 */
using BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class NoiseFloorDepInfo : DataObjDepInfo
    {
        public NoiseFloorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor"), data)
        {

        }
    }
}
