/*
 * Wraps the enum parameter stored under "FreqErrorTolRange" as a dependency node, handing the base
 * class the parameter and the dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class FreqErrorTolRangeDepInfo : DataObjDepInfo
    {
        public FreqErrorTolRangeDepInfo(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("FreqErrorTolRange"), data)
        {
        }
    }
}
