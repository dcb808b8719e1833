using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class for the Bluetooth packet type.
    /// </summary>
    public class BlueToothPacketTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public BlueToothPacketTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(BriroDor.Names.BluetoothPacketType), data)
        {
        }
    }
}
