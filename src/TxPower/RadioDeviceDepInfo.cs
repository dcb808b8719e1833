using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency info class for RadioDevice.
    /// </summary>
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public RadioDeviceDepInfo(IDataDictionary data)
            : base((IEnumParameter<RadioDevice>)data["Radio Device"], data)
        {
        }
    }
}
