/*
 * Binds the "SweepNum" entry to the base dependency logic, without extra rules.
 */
using Common.DR;
using Keysight.SA.Data;
namespace BriroDor.Measurements.IbemMeasurement {
    public class SweepNumDepInfo : DataObjDepInfo {
        public SweepNumDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base(dd["SweepNum"], dd) { }
    }
}
