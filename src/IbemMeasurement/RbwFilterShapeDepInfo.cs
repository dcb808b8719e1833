/*
 * Binds the "Resolution Bandwidth Shape" entry to the base dependency logic, adding nothing
 * further.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class RbwFilterShapeDepInfo : DataObjDepInfo {
        public RbwFilterShapeDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["Resolution Bandwidth Shape"], dd) { }
    }
}
