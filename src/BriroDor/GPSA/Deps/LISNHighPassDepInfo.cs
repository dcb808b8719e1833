using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the LISN high-pass filter mode, "HighPassFilterMode", into the dependency graph.
    /// </summary>
    public class LISNHighPassDepInfo : DataObjDepInfo
    {
        public LISNHighPassDepInfo(IDataDictionary info)
            : base(info["HighPassFilterMode"], info, new Type[] { })
        {
        }
    }
}
