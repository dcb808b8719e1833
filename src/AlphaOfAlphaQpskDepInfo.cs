/*
 * Registers the double parameter stored under "AlphaOfAlphaQpsk" with the dependency framework,
 * with no dependencies and no overridden behavior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using Agilent.TMFramework;

namespace BriroDor.Measurements
{
    public class AlphaOfAlphaQpskDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AlphaOfAlphaQpskDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameter>("AlphaOfAlphaQpsk"))
        {
        }
    }
}
