/*
 * Registers the "LteAdvEvmAvgEnable" parameter as a dependency node; it adds nothing beyond the
 * base class behaviour.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class AverageStateDepInfo : DataObjDepInfo
    {
        public AverageStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("LteAdvEvmAvgEnable"), data)
        {
        }
    }
}
