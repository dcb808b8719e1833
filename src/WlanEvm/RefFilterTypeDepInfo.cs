/*
 * Registers the reference filter type enum with the dependency framework, without a superior list;
 * AlphaBtDepInfo lists it as a superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class RefFilterTypeDepInfo : DataObjDepInfo
    {
        public RefFilterTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.RefFilterType), data)
        {
        }
    }
}
