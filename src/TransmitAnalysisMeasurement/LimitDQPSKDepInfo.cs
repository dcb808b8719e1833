/*
 * Binds the parameter found under its fixed string key to the dependency base, with no superiors
 * or adjustment.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class LimitDQPSKDepInfo : DataObjDepInfo
    {
        public LimitDQPSKDepInfo(IDataDictionary dd)
            : base(dd["Pcnt99DevmDQPSKUpper"], dd)
        {
        }
    }
}
