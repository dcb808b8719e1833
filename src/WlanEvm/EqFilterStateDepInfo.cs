/*
 * Registers the equalizer filter state boolean with the dependency framework, passing no superior
 * list and adding no logic.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class EqFilterStateDepInfo : DataObjDepInfo
    {
        public EqFilterStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.EqFilterState), data)
        {
        }
   }
}
