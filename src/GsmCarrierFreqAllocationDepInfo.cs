/*
 * Registers the enum parameter stored under "CarrierFreqAllocation" for dependency resolution,
 * with no dependencies and no added behavior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework;

namespace BriroDor.Measurements
{
    public class GsmCarrierFreqAllocationDepInfo : global::Common.DR.DataObjDepInfo
    {
                
        public GsmCarrierFreqAllocationDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("CarrierFreqAllocation"))
        {
        } 
    }
}
