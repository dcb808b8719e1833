/*
 * Registers the "LteAdvEvmNumberOfAverages" parameter as a dependency node with only base
 * behaviour; FastAverageCountDepInfo lists this type as its superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class AverageNumberDepInfo : DataObjDepInfo
    {
        public AverageNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("LteAdvEvmNumberOfAverages"), data)
        {
        }
    }
}
