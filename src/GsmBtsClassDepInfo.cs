/*
 * Registers the enum parameter stored under "BtsClass" for dependency resolution, with no
 * dependencies and no added behavior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmBtsClassDepInfo : global::Common.DR.DataObjDepInfo
    {
        public GsmBtsClassDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("BtsClass"))
        {
        }
    }
}
