/*
 * Registers the clock adjust double parameter with the dependency framework, passing no superior
 * list and adding no logic.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class ClockAdjustDepInfo : DataObjDepInfo
    {
        public ClockAdjustDepInfo(IDataDictionary data)
            :  base(data.SafeGet<IDoubleParameter>(NameStrings.ClockAdjust), data)
        {
        }
    }
}
