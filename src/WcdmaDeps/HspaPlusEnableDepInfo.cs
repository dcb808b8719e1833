/*
 * Registers "Hspa Plus Enable" as a dependency node; SymbolBoundaryDepInfoBts names it as a
 * superior by this class name.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class HspaPlusEnableDepInfo : DataObjDepInfo
    {
        public HspaPlusEnableDepInfo(IDataDictionary data)
            : base((IParameter)(IBooleanParameter)DDUtil.NullCheck(data, "Hspa Plus Enable"))
        {
        }
    }
}
