/*
 * Binds the boolean BtsClassAuto parameter to the dependency system and adds no behaviour beyond
 * the base class.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements{
    public class GsmBtsClassStateAutoDepInfo: DataObjDepInfo{
        public GsmBtsClassStateAutoDepInfo(IDataDictionary dict)
                : base(dict.SafeGet<IBooleanParameter>("BtsClassAuto")){}
    }
}
