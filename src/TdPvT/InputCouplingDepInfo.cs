/*
 * Binds the "Input Coupling" enum parameter as a dependency node with no adjustment of its own;
 * the restart node lists it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class InputCouplingDepInfo : global::Common.DR.DataObjDepInfo
    {
        public InputCouplingDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("Input Coupling"), data) { }
    }
}
