/*
 * When the filter bandwidth itself is changed, stops the multi-carrier filter bandwidth from
 * exceeding InfoBandwidth by posting a settings-conflict warning and clamping it down.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;

    using Util = BriroDor.Measurements.Vsa.DigDemodMeasurementUtil;

    public class IfFilterBandwidthDepInfo : DataDepInfo
    {
        public IfFilterBandwidthDepInfo(IDataDictionary dict, IFrequencyParameter ifFilterBw)
            : base(ifFilterBw)
        {
            _infoBw = dict["InfoBandwidth"] as IFrequencyParameter;
            _ifFilterBw = dict["IfFilterBandwidth"] as IFrequencyParameter;
            _ifFilterState = dict["IfFilterState"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // The check does not read IfFilterState, so it clamps whether the filter is on or off.
            // For example, 10e6 against an InfoBandwidth of 8e6 becomes 8e6, while equal values
            // pass unchanged.
            if (_ifFilterBw.Value > _infoBw.Value)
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
