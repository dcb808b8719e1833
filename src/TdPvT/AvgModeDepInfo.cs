/*
 * Binds the "Average Mode" enum parameter as a dependency node with no adjustment of its own; the
 * restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class AvgModeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("Average Mode"), data) { }
    }
}
