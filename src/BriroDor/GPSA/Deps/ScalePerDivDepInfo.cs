/*
 * Registers the "YScalePerDiv" entry as a dependency object, with an empty superior array
 * declaring no superiors.
 */
namespace BriroDor.GPSA.Deps
{
    using System;
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    public class ScalePerDivDepInfo : DataObjDepInfo
    {
        public ScalePerDivDepInfo(IDataDictionary info)
            : base(info["YScalePerDiv"], info, new Type[0]) { }
    }
}
