/*
 * Binds the "BTModeAcqTime" dictionary entry to the base dependency logic, adding no adjustment of
 * its own.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class AcquisitionTimeDepInfo : DataObjDepInfo {
        public AcquisitionTimeDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["BTModeAcqTime"], dd) { }
    }
}
