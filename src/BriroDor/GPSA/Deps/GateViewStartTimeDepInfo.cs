/*
 * Binds the GateViewStartTime parameter to the dependency framework with an empty name list and no
 * behaviour of its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.GPSA.Deps
{
    public class GateViewStartTimeDepInfo : DataObjDepInfo
    {
        private static string[] s_sups = new string[] {};

        public GateViewStartTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateViewStartTime"),s_sups)
        {
        }
    }
}
