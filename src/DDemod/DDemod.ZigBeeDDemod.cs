/*
 * Implements the ZigBee-mode digital demodulation measurement on top of the shared
 * DDemodMeasurement base, overriding its hooks for result retrieval, trigger setup, default
 * parameters, modulation choices and reference constellations. Parameter state lives in the
 * inherited DataDictionary and the typed parameter fields. ResetDefaultValues trims the choices
 * offered for display and filters, then sets matching default and current values. PresetToStandard
 * reads the radio-standard and preset-to selections and dispatches to one of six preset routines,
 * three for Z-Wave and three for ZigBee. Each of those routines writes its symbol-timing group
 * under a deferred dependency resolve, and the reference constellation is picked from static IQ
 * tables by the current modulation format.
 */
namespace BriroDor.Measurements.DDemod
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using BriroDor.Application;
    using BriroDor.Dsp;
    using BriroDor.Data;
    using BriroDor.Graph;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.MAC;
    using BriroDor.Measurements.Misc;
    using BriroDor.Physics;
    using BriroDor.BackusDsp;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Types;
    using Xsa.Measurement.Core;

    #endregion //using

    /// <summary>
    /// Passes MeasMode.ZigBee to the base, yet the same instance also serves the Z-Wave presets,
    /// because PresetToStandard handles both radio standards.
    /// </summary>
    public class ZigBeeDDemod : DDemodMeasurement, IDDemodMeasPresetToStandard
    {
        public ZigBeeDDemod(string scpiName, IApplication parent, IMeasConfig measConfig,
            IMeasParamsConfig measParamsConfig)
            : base(scpiName, parent, measConfig, measParamsConfig, MeasMode.ZigBee)
        {
            // Registering this instance in InterfaceDictionary lets code that looks up
            // IDDemodMeasPresetToStandard by type get this measurement; doing it in the
            // constructor means the entry exists before any lookup.
            InterfaceDictionary.Add(typeof(IDDemodMeasPresetToStandard), this);
        }

        protected override void InitMeasReadFetch()
        {
            // The highest vector index is read from the data dictionary once here, and
            // MeasReadFetch gets UpdateMeasReadFetchData as the callback that fills each requested
            // index.
            int maxVectorIndex = DDemodResultUtils.GetMaxVectorResultIndex_ZigBee(DataDictionary);
            _measReadFetch = new MeasReadFetch(this.ScpiName, maxVectorIndex, true,
                UpdateMeasReadFetchData);
        }

        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 1 gives the scalar results, 2 the pass/fail results, and higher indices up to
            // the maximum vector index give that vector's list; the maximum is recomputed on each
            // call rather than taken from the value captured in InitMeasReadFetch.
            if (index == 1)
                return DDemodResultUtils.GetScalarResultsList_ZigBee(DataDictionary);
            else if (index == 2)
                return DDemodResultUtils.GetPassFailResultsList_ZigBee(DataDictionary);
            else if (index <= DDemodResultUtils.GetMaxVectorResultIndex_ZigBee(DataDictionary)) 
                return DDemodResultUtils.GetVectorResultsList_ZigBee(index, DataDictionary);

            // Any index above the maximum yields a one-element list holding NaN instead of
            // throwing, so a read of an unsupported index still returns a well-formed list.
            return new SAListValue<float>(new float[] { float.NaN });
        }

        //No Limit lines for ZigBee.
        protected override void CreateLimitLineParams(StateFactoryManager factoryManager)
        {
        }

        //No Limit lines for ZigBee.
        protected override void UpdateLimitLines()
        {
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // Trigger parameters come from a factory told whether the configuration supports
            // baseband IQ; External1 is then marked unsupported for this measurement so it is not
            // offered as a trigger source.
            TriggerParamFactory triggerParamFactory = new TriggerParamFactory(DataDictionary, this.ScpiName, MeasConfig.SupportBBIQ);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External1, false);

            // The factory is registered with the manager before TriggerParamEvents is created, and
            // those events are wired to the same data dictionary and events manager.
            factoryManager.Add(triggerParamFactory, true);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void ResetDefaultValues()
        {
            // Each parameter below gets the same DefaultValue and Value, so a preset and the
            // current state agree; for example, center frequency step and information bandwidth
            // both become 10E6.
            DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step").DefaultValue = 10E6;
            DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step").Value = 10E6;
            DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").DefaultValue = 10E6;
            DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value = 10E6;
            
            // Removed Time & Search time from defaults
            IEnumParameterArray enumParamArray = DataDictionary.SafeGet<IEnumParameterArray>("WindowResultSelection");
            // Every window's result-selection enum in the array has SearchTime and Time removed,
            // so no window can offer them.
            for (int i = 0; i < enumParamArray.Size; i++)
            {
                enumParamArray[i].Members.Remove(TraceDataType.SearchTime);
                enumParamArray[i].Members.Remove(TraceDataType.Time);
            }

            // Removing "Linear Magnitude and Trellis for WindowResultFormat
            enumParamArray = DataDictionary.SafeGet<IEnumParameterArray>("WindowResultFormat");
            // The same per-window pruning applies to result format: LogMagLin, Trellis and
            // UnwrapPhase are dropped from each window's choices.
            for (int i = 0; i < enumParamArray.Size; i++)
            {
                enumParamArray[i].Members.Remove(TraceFormatType.LogMagLin);
                enumParamArray[i].Members.Remove(TraceFormatType.Trellis);
                enumParamArray[i].Members.Remove(TraceFormatType.UnwrapPhase);
            }
            // Offset QPSK is the first of the three entries built in ConfigModulationFormat and
            // the one GetPredefinedRefConstln maps to the four-point table.
            DataDictionary.SafeGet<IEnumParameter>("ModulationFormat").DefaultValue = ModulationFormat.OffsetQpsk;
            DataDictionary.SafeGet<IEnumParameter>("ModulationFormat").Value = ModulationFormat.OffsetQpsk;

            // The interval of 501 and burst search turned on match the values the FNFL preset
            // writes, and every preset below also leaves burst search on.
            DataDictionary.SafeGet<IIntParameter>("MeasInterval").DefaultValue = 501;
            DataDictionary.SafeGet<IIntParameter>("MeasInterval").Value = 501;

            DataDictionary.SafeGet<IDoubleParameter>("EyeTraceInterval").DefaultValue = 500.0;
            DataDictionary.SafeGet<IDoubleParameter>("EyeTraceInterval").Value = 500.0;
            
            DataDictionary.SafeGet<IBooleanParameter>("BurstSearchState").DefaultValue = true;
            DataDictionary.SafeGet<IBooleanParameter>("BurstSearchState").Value = true;

            // Filter members are removed before the default is assigned, and None is not among
            // those removed, so the default chosen below stays inside the allowed set.
            IEnumParameter enumFilterParam = DataDictionary.SafeGet<IEnumParameter>("MeasFilterType");
            enumFilterParam.Members.Remove(MeasFilterType.Edge);
            enumFilterParam.Members.Remove(MeasFilterType.IS95BasePhaseCompensating);
            enumFilterParam.Members.Remove(MeasFilterType.LowPass);
            enumFilterParam.Members.Remove(MeasFilterType.UserDefined);
            enumFilterParam.DefaultValue = MeasFilterType.None;
            enumFilterParam.Value = MeasFilterType.None;

            // Reference-filter choices are narrowed the same way; HalfSine is kept and becomes the
            // default, paired with the 0.9 alpha set next.
            IEnumParameter enumRefFilterParam = DataDictionary.SafeGet<IEnumParameter>("RefFilterType");
            enumRefFilterParam.Members.Remove(RefFilterType.Edge);
            enumRefFilterParam.Members.Remove(RefFilterType.IS95Baseband);
            enumRefFilterParam.Members.Remove(RefFilterType.RaisedCosineFourSymbolDuration);
            enumRefFilterParam.Members.Remove(RefFilterType.RaisedCosineThreeSymbolDuration);
            enumRefFilterParam.Members.Remove(RefFilterType.RectangularOneSymbolDuration);
            enumRefFilterParam.Members.Remove(RefFilterType.ShapedOffsetQpskTGIrig10604);
            enumRefFilterParam.Members.Remove(RefFilterType.UserDefined);
            enumRefFilterParam.Members.Remove(RefFilterType.ApcoPhase2RaisedCosine);
            enumRefFilterParam.DefaultValue = RefFilterType.HalfSine;
            enumRefFilterParam.Value = RefFilterType.HalfSine;

            DataDictionary.SafeGet<IDoubleParameter>("FilterAlpha").DefaultValue = 0.9;
            DataDictionary.SafeGet<IDoubleParameter>("FilterAlpha").Value = 0.9;

            DataDictionary.SafeGet<IBooleanParameter>("UseClientCodeWords").DefaultValue = true;
            DataDictionary.SafeGet<IBooleanParameter>("UseClientCodeWords").Value = true;

            DataDictionary.SafeGet<IIntParameter>("SyncSearchOffset").DefaultValue = -5;
            DataDictionary.SafeGet<IIntParameter>("SyncSearchOffset").Value = -5;

            DataDictionary.SafeGet<IEnumParameter>("ConstlnNormalizeType").DefaultValue = ConstlnNormalizeType.RmsPower;
            DataDictionary.SafeGet<IEnumParameter>("ConstlnNormalizeType").Value = ConstlnNormalizeType.RmsPower;

            // State size is given a value of 7 but its enable flag is false, so the value is
            // stored without being switched on.
            DataDictionary.SafeGet<IDoubleParameter>("DemodStateSize").DefaultValue = 7;
            DataDictionary.SafeGet<IDoubleParameter>("DemodStateSize").Value = 7;

            DataDictionary.SafeGet<IBooleanParameter>("DemodStateSizeEnable").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("DemodStateSizeEnable").Value = false;

            // In ZigBee frequency error and clock error are measured in both ppm and Hz
            DataDictionary.SafeGet<IEnumParameter>("FreqErrorTestUnit").DefaultValue = HertzPpm.PPM;
            DataDictionary.SafeGet<IEnumParameter>("FreqErrorTestUnit").Value = HertzPpm.PPM;

            DataDictionary.SafeGet<IEnumParameter>("ClockErrorTestUnit").DefaultValue = HertzPpm.PPM;
            DataDictionary.SafeGet<IEnumParameter>("ClockErrorTestUnit").Value = HertzPpm.PPM;

            // In ZigBee Limit Test is always ON.
            DataDictionary.SafeGet<IBooleanParameter>("IsLimitTestOn").DefaultValue = true;
            DataDictionary.SafeGet<IBooleanParameter>("IsLimitTestOn").Value = true;
        }

        protected override System.Collections.Generic.List<EnumMemberInfo> ConfigModulationFormat()
        {
            List<EnumMemberInfo> list = new List<EnumMemberInfo>();

            // Three formats are offered, Offset QPSK, BPSK and 2-FSK, and each entry carries the
            // message shown when that format is disabled.
            EnumMemberInfo info = new EnumMemberInfo(ModulationFormat.OffsetQpsk, "Offset QPSK", value => EnumDisplayNames.OffsetQPSK, "OQPSK", 1, true, true);
            info.DisabledErrorMessage = SoftpanelResources.Methods.OffsetQpskFormatAvailWhileZigBee();
            list.Add(info);

            info = new EnumMemberInfo(ModulationFormat.Bpsk, "BPSK", value => EnumDisplayNames.Bpsk, "BPSK", 2, true, true);
            info.DisabledErrorMessage = SoftpanelResources.Methods.BpskFormatAvailWhileZigBee();
            list.Add(info);

            info = new EnumMemberInfo(ModulationFormat.Fsk2, "2 FSK", value => EnumDisplayNames.FSK2, "FSK2", 3, true, true);
            info.DisabledErrorMessage = SoftpanelResources.Methods.Fsk2FormatAvailWhileZWave();
            list.Add(info);

            // Each format in this list has a matching case in GetPredefinedRefConstln, so any
            // format chosen from it has a reference table.
            return list;
        }

        protected override void GetReferenceConstellationIqPoints()
        {
            // The selected table is copied into the IQ map segment first and only then wrapped
            // into a list value and published through _resIqModulationMapV, so the published value
            // reflects the new points.
            _resIqModulationMapDataArraySegment.CopyFrom(GetPredefinedRefConstln());
            _resIqModulationMapV.Value = ListValueUtil.GetSAListValue(_resIqModulationMapDataArraySegment);
        }

        private double[] GetPredefinedRefConstln()
        {
            // The table is chosen by the current ModulationFormat value; any format other than the
            // three handled cases throws NullReferenceException naming that value.
            IEnumParameter mod = DataDictionary.SafeGet<IEnumParameter>("ModulationFormat");
        
            switch ((ModulationFormat)mod.Value)
            {
                case ModulationFormat.OffsetQpsk:
                    return OffsetQpskIqPoints;

                case ModulationFormat.Bpsk:
                    return BpskIqPoints;

                case ModulationFormat.Fsk2:
                    return Fsk2IqPoints;

                default:
                    throw new NullReferenceException("No default reference constellation points for " + mod.Value);
            }
        }

        protected override void DoCodeWordBitsMapping(DigitalDemod macMeas, int codeWordLength)
        {
            // Hands the demodulator the client code word flag, the bit-order flag and the code
            // word bits read from the data dictionary.
            macMeas.IsUseClientCodeWords = _useClientCodeWords.Value;
            macMeas.IsLeastSignificantBitFirst = _isLeastSignificantBitFirst.Value;
            macMeas.StateCodeWordBitV = DDemodMeasUtils.GetClientCodeWordBits(DataDictionary);
        }

        protected override void AddCommonDepInfos()
        {
            // The base dependencies are added first, then the short-range radio standard
            // dependency, so the resolver holds both sets.
            base.AddCommonDepInfos();
            DependencyResolver.Add(new ShortRangeCommsRadioStandardDepInfo(DataDictionary));
        }

        protected override void OnRadioStdChanged()
        {
            // A radio standard change alone does nothing here; parameters change only when
            // PresetToStandard is invoked.
            return;
        }

        protected override void PresetToStandard()
        {
            // get the radio standard and preset to standard parameters
            IEnumParameter radioStandard = DataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
            // Both selections are read as enums and compared in pairs; for example, RadioStandard
            // ZigBee with preset-to ZigBeeR2 runs DoPresetRadioStd5.
            IEnumParameter digitalDemodPresetTo = DataDictionary.SafeGet<IEnumParameter>(Names.DigitalDemodPresetTo);

            // These are separate if statements rather than an else-if chain, and a pair that
            // matches none of the six leaves every parameter unchanged.
            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZWave
                    && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZWaveFnfl)
                DoPresetRadioStd1();
            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZWave
                && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZWaveFnsl)
                DoPresetRadioStd2();
            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZWave
                && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZWaveHr1)
                DoPresetRadioStd3();

            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZigBee
                && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZigBeeR1)
                DoPresetRadioStd4();
            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZigBee
                && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZigBeeR2)
                DoPresetRadioStd5();
            if ((DigitalDemodRadioStandard)radioStandard.Value == DigitalDemodRadioStandard.ZigBee
                && (DigitalDemodMeasConfig)digitalDemodPresetTo.Value == DigitalDemodMeasConfig.ZigBeeR3)
                DoPresetRadioStd6();
        }
        #region Z-Wave Radio Standards
        
        /// <summary>
        /// Preset to Z-Wave R1/ Frequency not-frame Latency (FNFL)
        /// </summary>
        public void DoPresetRadioStd1()
        {
            // The equalizer is turned off first; bandwidth, format and filters are set outside the
            // deferred block, so they resolve as they are written.
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 10000000;
            _modulationFormat.Value = ModulationFormat.OffsetQpsk;
            _measFilterType.Value = MeasFilterType.None;
            _refFilterType.Value = RefFilterType.HalfSine;
            _filterAlpha.Value = 0.9;

            // Deferral is started and ended here only when no caller has already deferred; if a
            // caller did, its own Resolve covers these writes and resolving here would come too
            // early.
            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // Symbol rate and the timing group are written with dependencies deferred and resolved
            // once; 501 symbols at 1,000,000 symbols/s span 501 µs.
            _symbolRate.Value = 1000000;
            _measInterval.Value = 501;
            _pointsPerSymbol.Value = 10;
            _minBurstLengthInSymbol.Value = 501;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.003;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            // Limits are written after Resolve; this preset also sets the offset EVM limit, which
            // none of the other presets set.
            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 40;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 40;
            DataDictionary.SafeGet<IDoubleParameter>("RmsOffsetEvmAvgLimit").Value = 35;
            
            // Equalizer coefficients are reset and the X axis autoscaled after all settings, so
            // both see the final configuration; the ZigBee presets only autoscale.
            DoResetEqualizerCoeffs();
            DoXAxisAutoScale();
        }
        
        /// <summary>
        /// Preset to Z-Wave R1/ Frequency not-Synchronized Latency (FNSL)
        /// </summary>
        public void DoPresetRadioStd2()
        {
            // BPSK with a raised-cosine reference filter and alpha 1, on a 2 MHz information
            // bandwidth.
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 2000000;
            _modulationFormat.Value = ModulationFormat.Bpsk;
            _measFilterType.Value = MeasFilterType.None;
            _refFilterType.Value = RefFilterType.RaisedCosine;
            _filterAlpha.Value = 1;

            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // 1000 symbols at 600,000 symbols/s span about 1.67 ms, and the minimum burst length
            // equals the measurement interval.
            _symbolRate.Value = 600000;
            _measInterval.Value = 1000;
            _pointsPerSymbol.Value = 4;
            _minBurstLengthInSymbol.Value = 1000;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.020;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 0.0;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50.0;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35.0;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 40.0;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 40.0;

            DoResetEqualizerCoeffs();
            DoXAxisAutoScale();
        }


        /// <summary>
        /// Preset to Z-Wave R1/ Frequency High Reliability (HR1)
        /// </summary>
        public void DoPresetRadioStd3()
        {
            // Matches the FNSL preset except for half the bandwidth and symbol rate and a longer
            // burst search length.
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 1000000;
            _modulationFormat.Value = ModulationFormat.Bpsk;
            _measFilterType.Value = MeasFilterType.None;
            _refFilterType.Value = RefFilterType.RaisedCosine;
            _filterAlpha.Value = 1;

            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // 1000 symbols at 300,000 symbols/s span about 3.33 ms.
            _symbolRate.Value = 300000;
            _measInterval.Value = 1000;
            _pointsPerSymbol.Value = 4;
            _minBurstLengthInSymbol.Value = 1000;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.035;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 40;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 40;

            DoResetEqualizerCoeffs();
            DoXAxisAutoScale();
        }
        #endregion //Z-Wave Radio Standards
        
        #region Zigbee Radio Standards

        /// <summary>
        /// Preset to Zigbee R1
        /// </summary>
        public void DoPresetRadioStd4()
        {
            // 2-FSK with rectangular measurement and reference filters on a 300 kHz information
            // bandwidth.
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 300000;
            _modulationFormat.Value = ModulationFormat.Fsk2;
            _measFilterType.Value = MeasFilterType.Rectangular;
            _refFilterType.Value = RefFilterType.Rectangular;
            _filterAlpha.Value = 1;

            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // 80 symbols at 19,200 symbols/s span about 4.17 ms.
            _symbolRate.Value = 19200;
            _measInterval.Value = 80;
            _pointsPerSymbol.Value = 4;
            _minBurstLengthInSymbol.Value = 80;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.1;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            // Only this preset sets a nonzero TX frequency offset, 20000; all three ZigBee presets
            // also set the data rate type, automatic FSK deviation reference and a deviation
            // accuracy limit, with frequency and clock error limits of 27 ppm instead of the
            // Z-Wave 40.
            DataDictionary.SafeGet<IEnumParameter>("DataRateType").Value = DataRateType.R1;
            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 20000;
            DataDictionary.SafeGet<IBooleanParameter>("FskDeviationRefAuto").Value = true;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("DeviationAccuracyLimit").Value = 20;

            DoXAxisAutoScale();
        }

        /// <summary>
        /// Preset to Zigbee R2
        /// </summary>
        public void DoPresetRadioStd5()
        {
            // Differs from R1 in bandwidth, symbol rate, burst search length, zero frequency
            // offset and the R2 data rate type.
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 600000;
            _modulationFormat.Value = ModulationFormat.Fsk2;
            _measFilterType.Value = MeasFilterType.Rectangular;
            _refFilterType.Value = RefFilterType.Rectangular;
            _filterAlpha.Value = 1;

            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // 80 symbols at 40,000 symbols/s span 2 ms.
            _symbolRate.Value = 40000;
            _measInterval.Value = 80;
            _pointsPerSymbol.Value = 4;
            _minBurstLengthInSymbol.Value = 80;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.03;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            DataDictionary.SafeGet<IEnumParameter>("DataRateType").Value = DataRateType.R2;
            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 0;
            DataDictionary.SafeGet<IBooleanParameter>("FskDeviationRefAuto").Value = true;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("DeviationAccuracyLimit").Value = 20;

            DoXAxisAutoScale();
        }

        /// <summary>
        /// Preset to Zigbee R3
        /// </summary>
        public void DoPresetRadioStd6()
        {
            DataDictionary.SafeGet<IBooleanParameter>("EqualizerState").Value = false;

            _infoBw.Value = 600000;
            _modulationFormat.Value = ModulationFormat.Fsk2;
            _measFilterType.Value = MeasFilterType.None;
            // Unlike R1 and R2, the measurement filter is None and the reference filter Gaussian
            // with BT 0.6 through _filterBt; filter alpha is not written, so it keeps its earlier
            // value.
            _refFilterType.Value = RefFilterType.Gaussian;
            _filterBt.Value = 0.6;

            bool resolveDepsInternally = !_dependencyResolver.IsDeferResolve;

            if (resolveDepsInternally)
                _dependencyResolver.DeferResolve();

            // 80 symbols at 100,000 symbols/s span 0.8 ms.
            _symbolRate.Value = 100000;
            _measInterval.Value = 80;
            _pointsPerSymbol.Value = 4;
            _minBurstLengthInSymbol.Value = 80;
            _burstSearchState.Value = true;
            _burstSearchLength.Value = 0.01;

            if (resolveDepsInternally)
                _dependencyResolver.Resolve();

            DataDictionary.SafeGet<IEnumParameter>("DataRateType").Value = DataRateType.R3;
            DataDictionary.SafeGet<IDoubleParameter>("TxFreqOffset").Value = 0;
            DataDictionary.SafeGet<IBooleanParameter>("FskDeviationRefAuto").Value = true;
            DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit").Value = -50;
            DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit").Value = 35;
            DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm").Value = 27;
            DataDictionary.SafeGet<IDoubleParameter>("DeviationAccuracyLimit").Value = 20;

            DoXAxisAutoScale();
        }

        #endregion

        /// <summary>
        /// Tables hold interleaved I,Q pairs; Offset QPSK has four points at (±0.7071, ±0.7071),
        /// each of unit magnitude since 2 × 0.7071² ≈ 1.
        /// </summary>
        private static double[] OffsetQpskIqPoints = new double[] { 0.7071, 0.7071, -0.7071, 0.7071, -0.7071, -0.7071, 0.7071, -0.7071 };
        /// <summary>
        /// BPSK has two points, (1, 0) and (-1, 0).
        /// </summary>
        private static double[] BpskIqPoints = new double[] { 1.0, 0.0, -1.0, 0.0 };
        /// <summary>
        /// 2-FSK uses the same two points as BPSK; these arrays are static and not readonly, so one
        /// array of each is shared by all instances.
        /// </summary>
        private static double[] Fsk2IqPoints = new double[] { 1.0, 0.0, -1.0, 0.0 };
    }
}
