/*
 * Binds the "PvT_NoiseFloor" amplitude parameter as a dependency node with no adjustment of its
 * own; the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class NoiseFloorDepInfo : global::Common.DR.DataObjDepInfo
    {
        public NoiseFloorDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor"), data) { }
    }
}
