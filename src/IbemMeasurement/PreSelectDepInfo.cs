/*
 * Binds the "Preselector Adjust" entry to the base dependency logic, unchanged.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class PreSelectDepInfo : DataObjDepInfo {
        public PreSelectDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["Preselector Adjust"], dd) {}
    }
}
