/*
 * Binds the "Resolution Band Width" entry to the base dependency logic, adding nothing further.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class RbwRestartDepInfo : DataObjDepInfo {
        public RbwRestartDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["Resolution Band Width"], dd) { }
    }
}
