/*
    This file is dependency information for BWCDemodState.
*/

using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class BWCDemodStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Hands the dictionary's "BWCDemodState" entry to the base as an IParameter; the hard cast
        /// throws if the entry is another type.
        /// </summary>
        public BWCDemodStateDepInfo(IDataDictionary info)
            : base((IParameter)info["BWCDemodState"])
        {
        }
    }
}
