/*
 * Maps the short-range radio standard onto a modulation format and the equalizer controls.
 * FirstChange handles two standards: OQPSK selects OffsetQpsk and enables every equalizer setting,
 * while 2FSK selects Fsk2, forces the equalizer off and disables all of its settings. Any other
 * standard changes nothing, and the class lists no superiors.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;
    
    /// <summary>
    /// When the RadioStandard changes to OQPSK or 2FSK, the ModulationFormat
    /// and the equalizer settings are adjusted accordingly.
    /// </summary>
    public class ShortRangeCommsRadioStandardDepInfo : DataDepInfo
    {
        static private string[] _sups = new string[] { };

        private IEnumParameter _radioStd;
        private IEnumParameter _modFormat;
        private IEnumParameterArray _resultDataArray;
        
        /// <summary>
        /// Protected so that derived classes can reach the equalizer parameters looked up in the
        /// constructor.
        /// </summary>
        protected IBooleanParameter _eqFilterState;
        protected IIntParameter _eqFilterLength;
        protected IDoubleParameter _eqFilterConvergence;
        protected IBooleanParameter _eqFilterHoldState;
        protected IBooleanParameter _eqFilterReset;

        public ShortRangeCommsRadioStandardDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>(Names.RadioStandard), _sups, Names.RadioStandard)
        {
            _radioStd = dict[Names.RadioStandard] as IEnumParameter;
            _modFormat = dict["ModulationFormat"] as IEnumParameter;
            _resultDataArray = dict.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _eqFilterState = dict.SafeGet<IBooleanParameter>("EqualizerState");
            _eqFilterLength = dict.SafeGet<IIntParameter>("EqualizerLength");
            _eqFilterHoldState = dict.SafeGet<IBooleanParameter>("EqualizerHoldState");
            _eqFilterConvergence = dict.SafeGet<IDoubleParameter>("EqualizerConvergence");
            _eqFilterReset = dict.SafeGet<IBooleanParameter>("EqualizerReset");
        }

        public override void FirstChange()
        {
            // The two checks are separate ifs, but a single enum value can match at most one of
            // them.
            if ((DigitalDemodRadioStandard)_radioStd.Value == DigitalDemodRadioStandard.Oqpsk)
            {
                // ModulationFormat is written before the equalizer controls are touched. Under
                // OQPSK the equalizer value itself is not changed, only made available.
                _modFormat.Value = ModulationFormat.OffsetQpsk;

                _eqFilterState.Enabled = true;
                _eqFilterLength.Enabled = true;
                _eqFilterHoldState.Enabled = true;
                _eqFilterConvergence.Enabled = true;
                _eqFilterReset.Enabled = true;
            }

            if ((DigitalDemodRadioStandard)_radioStd.Value == DigitalDemodRadioStandard.Fsk2)
            {
                _modFormat.Value = ModulationFormat.Fsk2;

                // Unlike the unsupported-equalizer path in ModulationFormatDepInfo, 2FSK also
                // disables EqualizerState after forcing it off.
                _eqFilterState.Value = false;
                _eqFilterState.Enabled = false;
                _eqFilterLength.Enabled = false;
                _eqFilterHoldState.Enabled = false;
                _eqFilterConvergence.Enabled = false;
                _eqFilterReset.Enabled = false;
            }
        }
    }
}
