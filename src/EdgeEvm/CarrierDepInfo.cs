/*
 * Wraps the enum parameter stored under "Carrier" as a dependency node, handing the base class the
 * parameter and dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class CarrierDepInfo : DataObjDepInfo
    {
        public CarrierDepInfo(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("Carrier"), data)
        {
        }
    }
}
