/*
 * Binds the "Sweep Time" entry through the single-argument base constructor, passing neither the
 * dictionary nor dependency types.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Serialize;
using BriroDor.Measurements.BluetoothEnums;


namespace BriroDor.Measurements.IbemMeasurement {
    public class SweepTimeDepInfo : DataObjDepInfo {
        public SweepTimeDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["Sweep Time"]) {
        }
    }
}
