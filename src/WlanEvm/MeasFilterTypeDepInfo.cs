/*
 * Registers the measurement filter type parameter with the dependency framework, passing no
 * superior list and adding no logic.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class MeasFilterTypeDepInfo : DataObjDepInfo
    {
        public MeasFilterTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStrings.MeasFilterType), data)
        {
        }
    }
}
