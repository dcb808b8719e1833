/*
 * Registers the "CarrierAllocation" enum parameter as a dependency node that passes no superior
 * list and adds no custom adjustment.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class CarrierAllocationDepInfo : DataObjDepInfo
    {
        public CarrierAllocationDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameter>("CarrierAllocation"), dict)
        {
        }
    }
}
