/*
 * Builds the correlation and peak-sidelobe settings for the pulse measurement and binds them to
 * SCPI commands. The constructor creates each parameter with its key, default, limits and step
 * sizes, registers the copy-from-measured action in the given data dictionary, and then calls
 * AddScpi. AddScpi reads the fields, so it must run after every one of them is assigned. The
 * immediate action is the only object this constructor adds to the dictionary itself.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Pulse
{
    internal class PulseCorrelationStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Action with no stored value, bound to the IQRef STORe command.
        /// </summary>
        private ImmediateAction _copyFromMeasured;
        private IParameter _correlationEnable;
        private IParameter _referencePulseNumber;
        private IParameter _startOffset;
        private IParameter _endOffset;
        private IParameter _windowType;
        private IParameter _reference;
        private IParameter _sidelobeSearchRangeRatio;
        private IParameter _sidelobeKeepOutMode;
        private IParameter _sidelobeKeepOutTime;
        private IParameter _minRhoLimit;

        public PulseCorrelationStateFactory(IDataDictionary data) : base("PulseCorrelationStateFactory")
        {
            _copyFromMeasured = new ImmediateAction();

            _correlationEnable = new BooleanParameter
            {
                Key = "CorrelationEnable",
                DefaultValue = false,
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // MinValue 1 means the reference pulse number counts from 1, and 1 is also the
            // default.
            _referencePulseNumber = new IntParameter
            {
                Key = "CorrelationPulseNumber",
                DefaultValue = 1,
                MinValue = 1,
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Allowed range is -0.1 to 0.1 around a default of 0. The step provider moves 0.01 per
            // step, and the RpgProvider moves 0.001.
            _startOffset = new TimeParameter
            {
                Key = "CorrelationStartOffset",
                DefaultValue = 0.0,
                MinValue = -0.1,
                MaxValue = 0.1,
                StepProvider = new ConstantStepProvider(0.01),
                RpgProvider = new ConstantStepProvider(0.001),
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Same limits and steps as the start offset, so both edges of the reference window can
            // move by the same amounts.
            _endOffset = new TimeParameter
            {
                Key = "CorrelationEndOffset",
                DefaultValue = 0.0,
                MinValue = -0.1,
                MaxValue = 0.1,
                StepProvider = new ConstantStepProvider(0.01),
                RpgProvider = new ConstantStepProvider(0.001),
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Defaults to a uniform window.
            _windowType = new EnumParameter<WindowType>(true)
            {
                Key = "CorrelationWindowType",
                DefaultValue = WindowType.Uniform,
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // SaveRecallType.None with no default value, so the reference list is left out of
            // saved state; AddScpi also gives it no SCPI command.
            _reference = new NativeSingleListParameter
            {
                Key = "CorrelationReference",
                SaveRecallType = SaveRecallType.None,
            };

            // Default 200 within 0 to 500; the step provider moves by 10 and the RpgProvider by 1.
            _sidelobeSearchRangeRatio = new DoubleParameter
            {
                Key = "SidelobeSearchRangeRatio",
                DefaultValue = 200,
                MinValue = 0,
                MaxValue = 500,
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1),
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Defaults to the Null keep-out mode.
            _sidelobeKeepOutMode = new EnumParameter<SidelobeKeepOutMode>(true)
            {
                Key = "SidelobeKeepOutMode",
                DefaultValue = SidelobeKeepOutMode.Null,
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Unlike the correlation offsets, this cannot go negative: its range is 0 to 0.1.
            _sidelobeKeepOutTime = new TimeParameter
            {
                Key = "SidelobeKeepOutTime",
                DefaultValue = 0.0,
                MinValue = 0,
                MaxValue = 0.1,
                StepProvider = new ConstantStepProvider(0.01),
                RpgProvider = new ConstantStepProvider(0.001),
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            // Limited to 0.0 to 1.0 with a default of 0.5; steps are 0.1 and 0.01.
            _minRhoLimit = new DoubleParameter
            {
                Key = "SidelobeMinRhoLimit",
                DefaultValue = 0.5,
                MinValue = 0.0,
                MaxValue = 1.0,
                StepProvider = new ConstantStepProvider(0.1),
                RpgProvider = new ConstantStepProvider(0.01),
                SaveRecallType = SaveRecallType.InstrumentState,
            };

            data.Add("CorrelationCopyFromMeas", _copyFromMeasured);
            // Must stay last, after every field is assigned, because AddScpi passes those fields
            // to SetScpiCommand.
            AddScpi();
        }

        private void AddScpi()
        {
            SetScpiCommand(_correlationEnable, ":CALCulate:PULSe:CORRelation");
            SetScpiCommand(_copyFromMeasured, ":CALCulate:PULSe:IQRef:STORe");
            SetScpiCommand(_referencePulseNumber, ":CALCulate:PULSe:IQRef:PNUMber");
            SetScpiCommand(_startOffset, ":CALCulate:PULSe:IQRef:STARt");
            SetScpiCommand(_endOffset, ":CALCulate:PULSe:IQRef:END");
            SetScpiCommand(_windowType, ":CALCulate:PULSe:IQRef:WINDow");

            // Sidelobe settings form their own PSIDelobe command group, apart from the IQRef
            // reference settings above.
            SetScpiCommand(_sidelobeSearchRangeRatio, ":CALCulate:PULSe:PSIDelobe:RRATio");
            SetScpiCommand(_sidelobeKeepOutMode, ":CALCulate:PULSe:PSIDelobe:KOUT:MODE");
            SetScpiCommand(_sidelobeKeepOutTime, ":CALCulate:PULSe:PSIDelobe:KOUT:TIME");
            SetScpiCommand(_minRhoLimit, ":CALCulate:PULSe:PSIDelobe:LIMit:RHO");
        }
    }
}
