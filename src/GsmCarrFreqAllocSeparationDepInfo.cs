/*
 * Registers the frequency parameter stored under "CarrierFreqAllocSeparation" for dependency
 * resolution, with no dependencies and no added behavior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using Agilent.TMFramework;

namespace BriroDor.Measurements
{
    public class GsmCarrFreqAllocSeparationDepInfo : global::Common.DR.DataObjDepInfo
    {
       public GsmCarrFreqAllocSeparationDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("CarrierFreqAllocSeparation"))
        {
        }
    }
}
