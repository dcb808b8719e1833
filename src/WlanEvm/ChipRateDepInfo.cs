/*
 * Registers the chip rate parameter with the dependency framework, passing no superior list and
 * adding no adjustment logic.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class ChipRateDepInfo : DataObjDepInfo
    {
        public ChipRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStrings.ChipRate), data)
        {
        }
    }
}
