/*
 * Binds the parameter stored under a fixed string key to the dependency base, adding no superiors
 * or adjustment.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class Limit8DPSKDepInfo : DataObjDepInfo
    {
        public Limit8DPSKDepInfo(IDataDictionary dd)
            : base(dd["Pcnt99DevmD8PSKUpper"], dd)
        {
        }
    }
}
