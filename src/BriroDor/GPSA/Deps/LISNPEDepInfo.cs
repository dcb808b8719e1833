using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the LISN protective earth setting, "LISNPEarth", into the dependency graph.
    /// </summary>
    public class LISNPEDepInfo : DataObjDepInfo
    {
        public LISNPEDepInfo(IDataDictionary info)
            : base(info["LISNPEarth"], info, new Type[] { })
        {
        }
    }
}
