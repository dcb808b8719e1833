/*
 * Binds the "Video Bandwidth" entry to the base dependency logic, adding nothing further.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class VbwRestartDepInfo : DataObjDepInfo {
        public VbwRestartDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["Video Bandwidth"], dd) { }
    }
}
