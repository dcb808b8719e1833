/*
 * Binds the "Average Number" integer parameter as a dependency node with no adjustment of its own;
 * the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class AvgNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IIntParameter>("Average Number"), data) { }
    }
}
