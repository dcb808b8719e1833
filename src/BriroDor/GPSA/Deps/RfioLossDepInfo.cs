/*
 * Registers the "RFIO Loss" entry as a dependency object and passes a null superior list.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.GPSA.Deps
{
    public class RfioLossDepInfo : DataObjDepInfo
    {
        public RfioLossDepInfo(IDataDictionary info)
            : base(info["RFIO Loss"], info, (Type[])null) { }
    }
}
