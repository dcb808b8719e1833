/*
 * Binds the "Average Type PvT" enum parameter as a dependency node with no adjustment of its own;
 * the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class AvgTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AvgTypeDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("Average Type PvT"), data) { }
    }
}
