/*
 * Derives MeasIntervalTime from MeasInterval and SymbolRate, which are its two superiors, so a
 * change to either recomputes the time.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class MeasIntervalTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter _symbolRate;
        private IIntParameter _measInterval;
        private ITimeParameter _measIntvalTime;

        private static string[] _sups = new string[2] { "SymbolRate", "MeasInterval" };
        public MeasIntervalTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("MeasIntervalTime"), _sups, "MeasIntervalTime")
        {
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _measInterval = dict["MeasInterval"] as IIntParameter;
            _measIntvalTime = dict["MeasIntervalTime"] as ITimeParameter;
        }
        public override void Adjust()
        {
            // Interval count divided by symbol rate gives seconds: 1000 at 250e3 symbols/s gives 4
            // ms.
            _measIntvalTime.Value = _measInterval.Value / _symbolRate.Value;
        }
    }
}
