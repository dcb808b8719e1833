/*
 * Registers the descramble enum parameter with the dependency framework, passing no superior list
 * and adding no adjustment logic.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class DescrambleDepInfo : DataObjDepInfo
    {
        public DescrambleDepInfo(IDataDictionary data)
            :  base(data.SafeGet<IEnumParameter>(NameStrings.Descramble),
            data)
        {
        }
    }
}
