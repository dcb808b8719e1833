/*
 * When the filter on/off state changes, clamps the multi-carrier filter bandwidth to InfoBandwidth
 * with a settings-conflict warning, but only if the filter is on and wider than InfoBandwidth.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;

    using Util = BriroDor.Measurements.Vsa.DigDemodMeasurementUtil;

    public class IfFilterStateDepInfo : DataDepInfo
    {
        public IfFilterStateDepInfo(IDataDictionary dict, IBooleanParameter ifFilterState)
            : base(ifFilterState)
        {
            _infoBw = dict["InfoBandwidth"] as IFrequencyParameter;
            _ifFilterBw = dict["IfFilterBandwidth"] as IFrequencyParameter;
            _ifFilterState = dict["IfFilterState"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // Turning the filter off never clamps. Turning it on with 10e6 against InfoBandwidth
            // 8e6 posts the warning and sets 8e6, and equal values are left as they are.
            if (_ifFilterBw.Value > _infoBw.Value && _ifFilterState.Value)
            {
                var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "The bandwidth of the Multi-Carrier Filter cannot exceeds current Info BW!");

                _ifFilterBw.Value = _infoBw.Value;
            }
        }

        private IFrequencyParameter _infoBw;
        private IFrequencyParameter _ifFilterBw;
        private IBooleanParameter _ifFilterState;
    }
}
