/*
 * Binds the "Average State" boolean parameter as a dependency node with no adjustment of its own;
 * the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class AvgStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IBooleanParameter>("Average State"), data) { }
    }
}
