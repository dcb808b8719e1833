/*
 * When InfoBandwidth changes, narrows an active multi-carrier filter that is now wider than it, so
 * the filter bandwidth stays within the info bandwidth.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;

    using Util = BriroDor.Measurements.Vsa.DigDemodMeasurementUtil;

    public class InfoBandwidthDepInfo : DataDepInfo
    {
        public InfoBandwidthDepInfo(IDataDictionary dict, IFrequencyParameter infoBw)
            : base(infoBw)
        {
            _symbolRate = dict["SymbolRate"] as IFrequencyParameter;
            _infoBw = dict["InfoBandwidth"] as IFrequencyParameter;
            _ifFilterBw = dict["IfFilterBandwidth"] as IFrequencyParameter;
            _ifFilterState = dict["IfFilterState"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // Unlike the filter-side checks, this clamp posts no warning. For example, lowering
            // InfoBandwidth to 5e6 with an enabled 8e6 filter sets the filter to 5e6, while a
            // disabled filter is left untouched.
            if (_ifFilterBw.Value > _infoBw.Value && _ifFilterState.Value)
            {
                _ifFilterBw.Value = _infoBw.Value;
            }
        }

        private IFrequencyParameter _infoBw;
        private IFrequencyParameter _symbolRate;
        private IFrequencyParameter _ifFilterBw;
        private IBooleanParameter _ifFilterState;
    }
}
