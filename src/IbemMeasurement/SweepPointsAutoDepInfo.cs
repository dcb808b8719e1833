/*
 * Binds the "SweepPointsAuto" entry through the single-argument base constructor, passing no data
 * dictionary.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class SweepPointsAutoDepInfo : DataObjDepInfo {
        public SweepPointsAutoDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["SweepPointsAuto"]) {
        }
    }
}
