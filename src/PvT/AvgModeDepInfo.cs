/*
 * Wraps the "Average Mode" enum parameter as a dependency node; PvTRestartDepInfo lists it as a
 * default superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.PvT;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        {
        }
    }
}
