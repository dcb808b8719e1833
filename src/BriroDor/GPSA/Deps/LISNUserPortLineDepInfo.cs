using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the LISN user port line, "UserPortLine", into the dependency graph.
    /// </summary>
    public class LISNUserPortLineDepInfo : DataObjDepInfo
    {
        public LISNUserPortLineDepInfo(IDataDictionary info)
            : base(info["UserPortLine"], info, new Type[] { })
        {
        }
    }
}
