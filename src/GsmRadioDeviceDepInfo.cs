/*
 * Binds the enum "Radio Device" parameter to the dependency system without any behaviour of its
 * own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmRadioDeviceDepInfo: DataObjDepInfo
    {
        public GsmRadioDeviceDepInfo (IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("Radio Device")) { }
    }
}
