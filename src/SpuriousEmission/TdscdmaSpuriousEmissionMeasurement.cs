/*
 * Configures the TD-SCDMA form of the spurious-emission measurement on top of
 * SpuriousEmissionMeasurement. It swaps the inherited gate dependency infos for TD-SCDMA ones and
 * adds its own frequency and mode infos. CreateDataObject binds three SCPI immediate actions to
 * CategASetup, CategBSetup and MobileSetup, and each one rewrites the sweep-range tables from
 * fixed frequencies, parameters looked up in DataDictionary and the instrument's maximum
 * frequency. Start and PrepareResources switch the input to DC coupling when the DC choice is
 * enabled, and ReleaseResources restores the coupling saved in PrepareResources, so these calls
 * are meant to run in pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Common;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// In the three setup methods, indices 0 to 2 are the same fixed ranges (9 kHz to 150 kHz, 150
    /// kHz to 30 MHz, 30 MHz to 1 GHz), and later indices depend on the category and on frequency
    /// parameters read from DataDictionary.
    /// </summary>
    public class TdscdmaSpuriousEmissionMeasurement : SpuriousEmissionMeasurement
    {
        #region Parameters
        /// <summary>
        /// Decides which setups take effect: CategASetup and CategBSetup return at once for
        /// MobileStation, and MobileSetup returns at once for BaseStation.
        /// </summary>
        IEnumParameter<RadioDevice> m_radioDevice;
        /// <summary>
        /// Each of these three actions carries one CategorySetupDelegate callback and is reached
        /// through the SCPI commands registered in CreateDataObject.
        /// </summary>
        ImmediateAction m_baseCategA;
        ImmediateAction m_baseCategB;
        ImmediateAction m_mobile;
        IFrequencyParameter m_centerFrequency1;
        IFrequencyParameter m_centerFrequency2;
        IFrequencyParameter m_tddFrequencyLower;
        IFrequencyParameter m_tddFrequencyUpper;
        /// <summary>
        /// MobileSetup uses this value as a carrier and leaves a 4 MHz gap on each side of it
        /// (value minus 4e6 and value plus 4e6) when it places ranges 4, 5, 8 and 9.
        /// </summary>
        IFrequencyParameter m_mobileCenterFrequency;
        /// <summary>
        /// CategBSetup chains ranges through these bounds: range 4 stops at m_range4StopFrequency,
        /// which is also where range 5 starts, and the same holds for range 5 and 6, and for 7 and
        /// 8. CategASetup uses only the range 6 stop.
        /// </summary>
        IFrequencyParameter m_range4StopFrequency;
        IFrequencyParameter m_range5StopFrequency;
        IFrequencyParameter m_range6StopFrequency;
        /// <summary>
        /// Start of range 7 in CategBSetup and start of range 5 in CategASetup. In CategBSetup,
        /// ranges 6 and 7 touch only when this equals m_range6StopFrequency.
        /// </summary>
        IFrequencyParameter m_range7StartFrequency;
        IFrequencyParameter m_range7StopFrequency;
        IFrequencyParameter m_range8StopFrequency;
        #endregion

        public TdscdmaSpuriousEmissionMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDSCDMA)
        {
            // Ties amplitude correction to the same TDSCDMA mode given to the base constructor.
            // AdjustDependencyInfosForChildMeas registers the matching
            // AmplitudeCorrectionUtilities infos.
            m_ampcorEnabledMeasMode = MeasMode.TDSCDMA;
        }

        /// <summary>
        /// gaInstigators is not read here. The method only changes the contents of
        /// _dependencyResolver.
        /// </summary>
        protected override void AdjustDependencyInfosForChildMeas(List<string> gaInstigators)
        {
            // Remove the parent versions of utility dependencies, and replace them with our own
            _dependencyResolver.Remove(typeof(GateDelayDepInfo).Name);
            // Entries are removed by the simple type name. A TD-SCDMA info added under one of
            // these names would otherwise sit beside the generic one.
            _dependencyResolver.Remove(typeof(GateLengthDepInfo).Name);
            _dependencyResolver.Remove(typeof(GateSourceDepInfo).Name);

            // Same true flag as the gate delay info below. The periodic-timer and frame-trigger
            // infos that follow go with the PeriodicTimer default sync source chosen in
            // AddTriggerParameFactory.
            _dependencyResolver.Add(new TdscdmaGateSourceDepInfo(this.DataDictionary, true));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncSourceDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new TdscdmaFrameTrigPeriodDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new TdscdmaGateDelayDepInfo(this.DataDictionary, true));
            // The gate length info receives the names of four other dependency infos as a string
            // array, not the info objects themselves.
            _dependencyResolver.Add(new TdscdmaGateLengthDepInfo(this.DataDictionary, new string[] { typeof(TdscdmaAnalysisTimeSlotDepInfo).Name,
                                                                                                    typeof(GateControlDepInfo).Name,
                                                                                                    typeof(GateDelayCompensationDepInfo).Name,
                                                                                                    typeof(RbwDepInfo).Name }));
            // Dependency infos for the TDD band edges and the two center frequencies, whose
            // parameters CreateDataObject looks up by name after the state factory has registered
            // them.
            _dependencyResolver.Add(new TddFrequencyLowerDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new TddFrequencyUpperDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new CenterFrequency1DepInfo(this.DataDictionary));
            _dependencyResolver.Add(new CenterFrequency2DepInfo(this.DataDictionary));

            // The two false flags are passed as they stand. The mode-level and
            // amplitude-correction infos are added last, after all the gate and frequency infos.
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, _dataDictionary, false, false, this);
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
        }

        protected override void CreateDataObject(StateFactoryManager manager)
        {
            // The base call must run first so that DataDictionary already holds the inherited
            // parameters, such as "Center Frequency Step", when they are read below.
            base.CreateDataObject(manager);

            // create type specific actions
            m_baseCategA = new ImmediateAction();
            m_baseCategB = new ImmediateAction();
            m_mobile = new ImmediateAction();
            m_centerFrequency1 = new FrequencyParameter();
            m_centerFrequency2 = new FrequencyParameter();
            m_tddFrequencyLower = new FrequencyParameter();
            m_tddFrequencyUpper = new FrequencyParameter();
            m_mobileCenterFrequency = new FrequencyParameter();
            m_range4StopFrequency = new FrequencyParameter();
            m_range5StopFrequency = new FrequencyParameter();
            m_range6StopFrequency = new FrequencyParameter();
            m_range7StopFrequency = new FrequencyParameter();

            // SafeGet followed by as means a missing or differently typed entry just skips the
            // step change instead of throwing.
            IFrequencyParameter centerFrequencyStepParm = DataDictionary.SafeGet("Center Frequency Step") as IFrequencyParameter;

            if (centerFrequencyStepParm != null)
            {
                // The 1.6 MHz step is written as both default and current value, so a preset and
                // the live setting agree.
                centerFrequencyStepParm.DefaultValue = 1.6e6;
                centerFrequencyStepParm.Value = centerFrequencyStepParm.DefaultValue;
            }
            
            // setup action delegates
            m_baseCategA.CallbackDelegate = new CategorySetupDelegate(CategASetup);
            // Each SCPI command runs its category's setup directly through the callback delegate.
            ScpiExtender.SetImmediateActionCommand(m_baseCategA, "[:SENSe]:SPURious:CATegory:A");
            m_baseCategB.CallbackDelegate = new CategorySetupDelegate(CategBSetup);
            ScpiExtender.SetImmediateActionCommand(m_baseCategB, "[:SENSe]:SPURious:CATegory:B");
            m_mobile.CallbackDelegate = new CategorySetupDelegate(MobileSetup);
            ScpiExtender.SetImmediateActionCommand(m_mobile, "[:SENSe]:SPURious:CATegory:MOBile");
            // Both the MOBile and MS spellings map to the same action, so either command runs
            // MobileSetup.
            ScpiExtender.SetImmediateActionCommand(m_mobile, "[:SENSe]:SPURious:CATegory:MS");

            // add state factories
            manager.Add(new SpuriousEmissionTdscdmaParameters(DataDictionary), true);

            // initialize the data objects
            m_tddFrequencyLower = DataDictionary[SpuriousEmissionNameStrings.TddFrequencyLower] as IFrequencyParameter;
            // From here on, the lookups rely on the SpuriousEmissionTdscdmaParameters factory
            // added just above. as yields null for an entry of another type, and the setup methods
            // later read these fields without a null check.
            m_tddFrequencyUpper = DataDictionary[SpuriousEmissionNameStrings.TddFrequencyUpper] as IFrequencyParameter;
            m_centerFrequency1 = DataDictionary[SpuriousEmissionNameStrings.CenterFrequency1] as IFrequencyParameter;
            m_centerFrequency2 = DataDictionary[SpuriousEmissionNameStrings.CenterFrequency2] as IFrequencyParameter;

            m_mobileCenterFrequency = DataDictionary[SpuriousEmissionNameStrings.MobileCenterFrequency] as IFrequencyParameter;
            m_range4StopFrequency = DataDictionary[SpuriousEmissionNameStrings.Range4StopFrequency] as IFrequencyParameter;
            m_range5StopFrequency = DataDictionary[SpuriousEmissionNameStrings.Range5StopFrequency] as IFrequencyParameter;
            m_range6StopFrequency = DataDictionary[SpuriousEmissionNameStrings.Range6StopFrequency] as IFrequencyParameter;
            m_range7StartFrequency = DataDictionary[SpuriousEmissionNameStrings.Range7StartFrequency] as IFrequencyParameter;
            m_range7StopFrequency = DataDictionary[SpuriousEmissionNameStrings.Range7StopFrequency] as IFrequencyParameter;
            m_range8StopFrequency = DataDictionary[SpuriousEmissionNameStrings.Range8StopFrequency] as IFrequencyParameter;

            // Looked up by literal name rather than through SpuriousEmissionNameStrings. The
            // setups read its Value on every call, so it must resolve to a non-null enum
            // parameter.
            m_radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
        }

        /// <summary>
        /// The positional arguments are annotated inline. The factory lists IfPan as the only
        /// supported source and uses PeriodicTimer as the default frame sync source.
        /// </summary>
        protected override void AddTriggerParameFactory(StateFactoryManager manager)
        {
            // Just turn off the unused bits in the m_triggerParam.
            manager.Add(new TriggerParamFactory(
                true, //bool triggerOnOff
                DataDictionary,
                ScpiName,
                true, //bool eventTriggerSupported
                true, //bool ifPanTrigSupported
                MeasConfig.SupportBBIQ,
                new TriggerSource[] { TriggerSource.IfPan }, //TriggerSource[] supportedSources
                PeriodTrigSyncSource.PeriodicTimer, //PeriodTrigSyncSource defaultFrameSyncSource
                false, //bool burstTrigSupported
                true, //bool Is burst and list sweep trigger mode mutually exclusive
                false //bool channelTrigSupported
            ), true);

            // External 1 and RF trigger are marked unsupported after the factory is added, so the
            // flags apply to the trigger parameters it has just registered.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External1, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Rf, false);

            // Built last, once the trigger parameters exist in DataDictionary.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        public override void Start()
        {
            // The base start runs before the coupling change, so base state is in place when DC is
            // forced.
            base.Start();

            // we need to disable the AC Coupling and enable the DC Coupling
            EnumMemberInfo info = m_inputCoupling.GetEnumMemberInfo(InputCoupling.DC);
            // If DC is disabled for this input, the method leaves coupling and both coupled flags
            // as they are.
            if (info.Enabled == false)
                return;

            // After the switch to DC, the AC coupled flag is cleared and the DC coupled flag is set.
            m_inputCoupling.Value = InputCoupling.DC;
            // Clearing AC before setting DC keeps both flags from being set at the same time.
            this.ClearACCoupled();
            this.SetDCCoupled();
        }

        public override void PrepareResources()
        {
            // call the base class
            base.PrepareResources();

            // we need to disable the AC Coupling and enable the DC Coupling
            EnumMemberInfo info = m_inputCoupling.GetEnumMemberInfo(InputCoupling.DC);
            // Same DC-enabled check as Start. When DC is unavailable, nothing is saved, which
            // matches ReleaseResources skipping the restore in that case.
            if (info.Enabled == false)
                return;

            // save off the current inputCoupling
            SpuriousEmissionTdscdmaParameters.SaveInputCoupling(DataDictionary);

            // Only the DC-coupled flag is set here. The coupling value itself is written in Start,
            // and the value saved just above is what ReleaseResources restores.
            this.SetDCCoupled();
        }

        // called when measurement active has been released; adjust resources accordingly
        public override void ReleaseResources()
        {
            // call the base class
            base.ReleaseResources();

            // restore the saved coupling
            EnumMemberInfo info = m_inputCoupling.GetEnumMemberInfo(InputCoupling.DC);
            // Uses the same DC-enabled condition as PrepareResources, so a restore happens only
            // when a save could have happened.
            if (info.Enabled == true)
                SpuriousEmissionTdscdmaParameters.RestoreInputCoupling(DataDictionary);  
        }

        #region ranges
        /// <summary>
        /// Signature of the three range-setup callbacks: no arguments, no result, all work done on
        /// the inherited range arrays.
        /// </summary>
        internal delegate void CategorySetupDelegate();

        // This routine configures the sweep range parameters for Category A.
        internal void CategASetup()
        {
            // if the radio device is a mobile, fall out of this action
            if (m_radioDevice.Value == RadioDevice.MobileStation)
                return;

            // get the maximum frequency for the specified instrument
            Hashtable platformDatabase = _dataDictionary["PlatformDatabase"] as Hashtable;
            // Unboxing FreqMax needs a boxed double: a missing key gives null and throws
            // NullReferenceException, and another numeric type throws InvalidCastException. A
            // missing "PlatformDatabase" also throws here, on the indexer.
            double freqMax = (double)platformDatabase["FreqMax"];

            // All range writes sit between this DeferResolve and the Resolve at the end. The early
            // return above runs before it, so an exit there leaves resolution untouched. New
            // writes belong inside this bracket.
            _dependencyResolver.DeferResolve();

            // configure sweep parameters for range one
            m_rangeStateArray[0].Value = true;
            // Category A sets no limits per range. The loop below gives all five ranges the same
            // -13 start and stop limit.
            m_rangeStartFrequencyArray[0].Value = 9e3;
            m_rangeStopFrequencyArray[0].Value = 150e3;
            m_rangeResBwArray[0].Value = 1e3;
            m_rangeVideoBwArray[0].Value = 10e3;

            // configure sweep parameters for range two
            m_rangeStateArray[1].Value = true;
            m_rangeStartFrequencyArray[1].Value = 150e3;
            m_rangeStopFrequencyArray[1].Value = 30e6;
            m_rangeResBwArray[1].Value = 10e3;
            m_rangeVideoBwArray[1].Value = 100e3;

            // configure sweep parameters for range three
            m_rangeStateArray[2].Value = true;
            m_rangeStartFrequencyArray[2].Value = 30e6;
            m_rangeStopFrequencyArray[2].Value = 1e9;
            m_rangeResBwArray[2].Value = 100e3;
            m_rangeVideoBwArray[2].Value = 1e6;

            // configure sweep parameters for range four
            m_rangeStateArray[3].Value = true;
            m_rangeStartFrequencyArray[3].Value = 1e9;
            // Range 4 stops at the range 6 stop parameter, and range 5 starts at the range 7 start
            // parameter, so the two need not touch.
            m_rangeStopFrequencyArray[3].Value = m_range6StopFrequency.Value;
            m_rangeResBwArray[3].Value = 1e6;
            m_rangeVideoBwArray[3].Value = 10e6;

            // configure sweep parameters for range five
            m_rangeStateArray[4].Value = true;
            // The stop is capped at the smaller of the instrument maximum and 12.75 GHz. For
            // example, a FreqMax of 8.4e9 gives 8.4e9, and 26.5e9 gives 12.75e9.
            m_rangeStartFrequencyArray[4].Value = m_range7StartFrequency.Value;
            if (freqMax < 12.75e9)
                m_rangeStopFrequencyArray[4].Value = freqMax;
            else
                m_rangeStopFrequencyArray[4].Value = 12750000000;
            m_rangeResBwArray[4].Value = 1e6;
            m_rangeVideoBwArray[4].Value = 10e6;

            // configure points, resolution mode, limit mode, and sweep time mode for active ranges
            for (int i = 0; i < 5; i++)
            {
                m_rangeSweepTimeModeArray[i].Value = true;
                // Points equal twice the span divided by RBW, clamped to 601 through 20001. For
                // range 1, 141e3*2/1e3 = 282 is raised to 601. For range 3, 970e6*2/100e3 = 19400
                // is kept. A span from 1e9 to 12.75e9 at 1 MHz gives 23500, which is cut to 20001.
                m_rangePointsArray[i].Value = Math.Min(20001, Math.Max(601, (int)(Math.Abs(m_rangeStartFrequencyArray[i].Value - m_rangeStopFrequencyArray[i].Value) * 2 / m_rangeResBwArray[i].Value)));
                m_rangeLimitModeArray[i].Value = true;
                m_rangeStartLimitArray[i].Value = -13;
                m_rangeStopLimitArray[i].Value = -13;
                m_rangeResBwModeArray[i].Value = false;
                m_rangeVideoBwModeArray[i].Value = false;
                // A range whose start and stop differ by less than 1 Hz is switched off, for
                // example when the range 5 start reaches the capped stop. The range is off even
                // though it was set to true above.
                if (Math.Abs(m_rangeStartFrequencyArray[i].Value - m_rangeStopFrequencyArray[i].Value) < 1)
                    m_rangeStateArray[i].Value = false;
                
                // These are calculated parameters
                _rangeCenterFrequencyArray[i].Value = (m_rangeStopFrequencyArray[i].Value + m_rangeStartFrequencyArray[i].Value) / 2;
                // Center and span are derived from start and stop. For range 2, center =
                // (30e6+150e3)/2 = 15.075e6 and span = 29.85e6.
                _RangeSpanArray[i].Value = m_rangeStopFrequencyArray[i].Value - m_rangeStartFrequencyArray[i].Value;
            }

            // make all the other sweep ranges inactive
            for (int i = 5; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                m_rangeStateArray[i].Value = false;

            // Ranges from index 5 up to c_NumberOfRanges were turned off before this single
            // Resolve runs.
            _dependencyResolver.Resolve();
        }

        // This routine configures the sweep range parameters for Category B.
        internal void CategBSetup()
        {
            // if the radio device is a mobile, fall out of this action
            if (m_radioDevice.Value == RadioDevice.MobileStation)
                return;

            // get the maximum frequency for the specified instrument
            Hashtable platformDatabase = _dataDictionary["PlatformDatabase"] as Hashtable;
            // Same FreqMax unboxing and failure cases as in CategASetup.
            double freqMax = (double)platformDatabase["FreqMax"];

            // Opens the same DeferResolve and Resolve bracket around all range writes.
            _dependencyResolver.DeferResolve();

            // configure sweep parameters for range one
            m_rangeStateArray[0].Value = true;
            // Category B sets a limit per range: -36 for ranges 1 to 3, then -30, -25, -15, -15,
            // -25 and -30 for ranges 4 to 9. The loop below does not touch limit mode or limits.
            m_rangeStartFrequencyArray[0].Value = 9e3;
            m_rangeStopFrequencyArray[0].Value = 150e3;
            m_rangeResBwArray[0].Value = 1e3;
            m_rangeVideoBwArray[0].Value = 10e3;
            m_rangeLimitModeArray[0].Value = true;
            m_rangeStartLimitArray[0].Value = -36;
            m_rangeStopLimitArray[0].Value = -36;

            // configure sweep parameters for range two
            m_rangeStateArray[1].Value = true;
            m_rangeStartFrequencyArray[1].Value = 150e3;
            m_rangeStopFrequencyArray[1].Value = 30e6;
            m_rangeResBwArray[1].Value = 10e3;
            m_rangeVideoBwArray[1].Value = 100e3;
            m_rangeLimitModeArray[1].Value = true;
            m_rangeStartLimitArray[1].Value = -36;
            m_rangeStopLimitArray[1].Value = -36;

            // configure sweep parameters for range three
            m_rangeStateArray[2].Value = true;
            m_rangeStartFrequencyArray[2].Value = 30e6;
            m_rangeStopFrequencyArray[2].Value = 1e9;
            m_rangeResBwArray[2].Value = 100e3;
            m_rangeVideoBwArray[2].Value = 1e6;
            m_rangeLimitModeArray[2].Value = true;
            m_rangeStartLimitArray[2].Value = -36;
            m_rangeStopLimitArray[2].Value = -36;

            // configure sweep parameters for range four
            m_rangeStateArray[3].Value = true;
            m_rangeStartFrequencyArray[3].Value = 1e9;
            // From range 4 on, each stop parameter is also the next range's start, so ranges 4 to
            // 6 and ranges 7 to 9 are contiguous.
            m_rangeStopFrequencyArray[3].Value = m_range4StopFrequency.Value;
            m_rangeResBwArray[3].Value = 1e6;
            m_rangeVideoBwArray[3].Value = 10e6;
            m_rangeLimitModeArray[3].Value = true;
            m_rangeStartLimitArray[3].Value = -30;
            m_rangeStopLimitArray[3].Value = -30;

            // configure sweep parameters for range five
            m_rangeStateArray[4].Value = true;
            // If m_range4StopFrequency equals m_range5StopFrequency, range 5 has zero span, and
            // the loop below switches it off.
            m_rangeStartFrequencyArray[4].Value = m_range4StopFrequency.Value;
            m_rangeStopFrequencyArray[4].Value = m_range5StopFrequency.Value;
            m_rangeResBwArray[4].Value = 1e6;
            m_rangeVideoBwArray[4].Value = 10e6;
            m_rangeLimitModeArray[4].Value = true;
            m_rangeStartLimitArray[4].Value = -25;
            m_rangeStopLimitArray[4].Value = -25;

            // configure sweep parameters for range six
            m_rangeStateArray[5].Value = true;
            m_rangeStartFrequencyArray[5].Value = m_range5StopFrequency.Value;
            m_rangeStopFrequencyArray[5].Value = m_range6StopFrequency.Value;
            m_rangeResBwArray[5].Value = 1e6;
            m_rangeVideoBwArray[5].Value = 10e6;
            m_rangeLimitModeArray[5].Value = true;
            m_rangeStartLimitArray[5].Value = -15;
            m_rangeStopLimitArray[5].Value = -15;

            // configure sweep parameters for range seven
            m_rangeStateArray[6].Value = true;
            // Range 7 begins at its own start parameter rather than at the range 6 stop.
            m_rangeStartFrequencyArray[6].Value = m_range7StartFrequency.Value;
            m_rangeStopFrequencyArray[6].Value = m_range7StopFrequency.Value;
            m_rangeResBwArray[6].Value = 1e6;
            m_rangeVideoBwArray[6].Value = 10e6;
            m_rangeLimitModeArray[6].Value = true;
            m_rangeStartLimitArray[6].Value = -15;
            m_rangeStopLimitArray[6].Value = -15;

            // configure sweep parameters for range eight
            m_rangeStateArray[7].Value = true;
            // Range 8 runs from the range 7 stop to the range 8 stop, and range 9 then continues
            // from the range 8 stop to the capped maximum.
            m_rangeStartFrequencyArray[7].Value = m_range7StopFrequency.Value;
            m_rangeStopFrequencyArray[7].Value = m_range8StopFrequency.Value;
            m_rangeResBwArray[7].Value = 1e6;
            m_rangeVideoBwArray[7].Value = 10e6;
            m_rangeLimitModeArray[7].Value = true;
            m_rangeStartLimitArray[7].Value = -25;
            m_rangeStopLimitArray[7].Value = -25;

            // configure sweep parameters for range nine
            m_rangeStateArray[8].Value = true;
            m_rangeStartFrequencyArray[8].Value = m_range8StopFrequency.Value;
            // The stop of range nine is the smaller of the instrument maximum and 12.75 GHz, the
            // same cap as for category A and the mobile setup.
            if (freqMax < 12.75e9) // see if this is over the HW limit
                m_rangeStopFrequencyArray[8].Value = freqMax;
            else
                m_rangeStopFrequencyArray[8].Value = 12750000000;
            m_rangeResBwArray[8].Value = 1e6;
            m_rangeVideoBwArray[8].Value = 10e6;
            m_rangeLimitModeArray[8].Value = true;
            m_rangeStartLimitArray[8].Value = -30;
            m_rangeStopLimitArray[8].Value = -30;

            // configure points, resolution mode, limit mode, and sweep time mode for active ranges
            for (int i = 0; i < 9; i++)
            {
                m_rangeSweepTimeModeArray[i].Value = true;
                // Same points rule as category A, now over nine ranges. For range 2,
                // 29.85e6*2/10e3 = 5970 points.
                m_rangePointsArray[i].Value = Math.Min(20001, Math.Max(601, (int)(Math.Abs(m_rangeStartFrequencyArray[i].Value - m_rangeStopFrequencyArray[i].Value) * 2 / m_rangeResBwArray[i].Value)));
                m_rangeVideoBwModeArray[i].Value = false;
                m_rangeResBwModeArray[i].Value = false;
                // Drops any of the nine ranges whose span is under 1 Hz, such as range 9 when the
                // range 8 stop equals the capped maximum.
                if (Math.Abs(m_rangeStartFrequencyArray[i].Value - m_rangeStopFrequencyArray[i].Value) < 1)
                    m_rangeStateArray[i].Value = false;

                // These are calculated parameters
                _rangeCenterFrequencyArray[i].Value = (m_rangeStopFrequencyArray[i].Value + m_rangeStartFrequencyArray[i].Value) / 2;
                _RangeSpanArray[i].Value = m_rangeStopFrequencyArray[i].Value - m_rangeStartFrequencyArray[i].Value;
            }

            // make all the other sweep ranges inactive
            for (int i = 9; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                m_rangeStateArray[i].Value = false;

            // Indices 9 and up are off before resolution runs once.
            _dependencyResolver.Resolve();
        }

        // This routine configures the sweep range parameters for the mobile device.
        internal void MobileSetup()
        {
            // if the radio device is a Basestation, fall out of this action
            if (m_radioDevice.Value == RadioDevice.BaseStation)
                return;

            // get the maximum frequency for the specified instrument
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // SafeGet is used for the table here, but the FreqMax unboxing still throws if the
            // table or the key is missing.
            double freqMax = (double)platformDatabase["FreqMax"];

            _dependencyResolver.DeferResolve();

            // configure sweep parameters for range one
            m_rangeStateArray[0].Value = true;
            // Ranges 1 to 3 match category B, including the -36 limits.
            m_rangeStartFrequencyArray[0].Value = 9e3;
            m_rangeStopFrequencyArray[0].Value = 150e3;
            m_rangeResBwArray[0].Value = 1e3;
            m_rangeVideoBwArray[0].Value = 10e3;
            m_rangeLimitModeArray[0].Value = true;
            m_rangeStartLimitArray[0].Value = -36;
            m_rangeStopLimitArray[0].Value = -36;

            // configure sweep parameters for range two
            m_rangeStateArray[1].Value = true;
            m_rangeStartFrequencyArray[1].Value = 150e3;
            m_rangeStopFrequencyArray[1].Value = 30e6;
            m_rangeResBwArray[1].Value = 10e3;
            m_rangeVideoBwArray[1].Value = 100e3;
            m_rangeLimitModeArray[1].Value = true;
            m_rangeStartLimitArray[1].Value = -36;
            m_rangeStopLimitArray[1].Value = -36;

            // configure sweep parameters for range three
            m_rangeStateArray[2].Value = true;
            m_rangeStartFrequencyArray[2].Value = 30e6;
            m_rangeStopFrequencyArray[2].Value = 1e9;
            m_rangeResBwArray[2].Value = 100e3;
            m_rangeVideoBwArray[2].Value = 1e6;
            m_rangeLimitModeArray[2].Value = true;
            m_rangeStartLimitArray[2].Value = -36;
            m_rangeStopLimitArray[2].Value = -36;

            // configure sweep parameters for range four
            m_rangeStateArray[3].Value = true;
            m_rangeStartFrequencyArray[3].Value = 1e9;
            // Range 4 stops 4 MHz below the carrier but never below 1 GHz. For example, a carrier
            // of 2.01e9 gives 2.006e9, and a carrier of 900e6 gives 1e9. The range then has zero
            // span and gets the minimum of 601 points, because this method's loop does not switch
            // ranges off.
            m_rangeStopFrequencyArray[3].Value = (m_mobileCenterFrequency.Value - 4e6) > 1e9 ? m_mobileCenterFrequency.Value - 4e6 : 1e9;
            m_rangeResBwArray[3].Value = 1e6;
            m_rangeVideoBwArray[3].Value = 10e6;
            m_rangeLimitModeArray[3].Value = true;
            m_rangeStartLimitArray[3].Value = -30;
            m_rangeStopLimitArray[3].Value = -30;
            
            // configure sweep parameters for range five
            m_rangeStateArray[4].Value = true;
            // Range 5 starts 4 MHz above the carrier and uses the same 12.75 GHz cap as the other
            // setups, with a -30 limit.
            m_rangeStartFrequencyArray[4].Value = m_mobileCenterFrequency.Value + 4e6;
            if (freqMax < 12.75e9)
                m_rangeStopFrequencyArray[4].Value = freqMax;
            else
                m_rangeStopFrequencyArray[4].Value = 12750000000;
            m_rangeResBwArray[4].Value = 1e6;
            m_rangeVideoBwArray[4].Value = 10e6;
            m_rangeLimitModeArray[4].Value = true;
            m_rangeStartLimitArray[4].Value = -30;
            m_rangeStopLimitArray[4].Value = -30;

            // configure sweep parameters for range six
            m_rangeStateArray[5].Value = true;
            // Two fixed narrow-band ranges, 925 to 935 MHz at -67 and 935 to 960 MHz at -79, both
            // at 100 kHz RBW.
            m_rangeStartFrequencyArray[5].Value = 9.25e8;
            m_rangeStopFrequencyArray[5].Value = 9.35e8;
            m_rangeResBwArray[5].Value = 100e3;
            m_rangeVideoBwArray[5].Value = 1e6;
            m_rangeLimitModeArray[5].Value = true;
            m_rangeStartLimitArray[5].Value = -67;
            m_rangeStopLimitArray[5].Value = -67;

            // configure sweep parameters for range seven
            m_rangeStateArray[6].Value = true;
            m_rangeStartFrequencyArray[6].Value = 9.35e8;
            m_rangeStopFrequencyArray[6].Value = 9.6e8;
            m_rangeResBwArray[6].Value = 100e3;
            m_rangeVideoBwArray[6].Value = 1e6;
            m_rangeLimitModeArray[6].Value = true;
            m_rangeStartLimitArray[6].Value = -79;
            m_rangeStopLimitArray[6].Value = -79;

            // configure sweep parameters for range eight, there are three scenarios here
            if (m_mobileCenterFrequency.Value + 4e6 > 1.805e9 && m_mobileCenterFrequency.Value - 4e6 <= 1.805e9)
            {
                // Scenario 1: the upper edge (carrier plus 4 MHz) lies above 1.805 GHz and the
                // lower edge is at or below it. For example, a carrier of 1.803e9 gives range 8
                // from 1.807e9 to 1.88e9, and range 9 is off.
                m_rangeStateArray[7].Value = true;
                m_rangeStartFrequencyArray[7].Value = m_mobileCenterFrequency.Value + 4e6;
                m_rangeStopFrequencyArray[7].Value = 1.88e9;
                m_rangeResBwArray[7].Value = 100e3;
                m_rangeVideoBwArray[7].Value = 1e6;
                m_rangeLimitModeArray[7].Value = true;
                m_rangeStartLimitArray[7].Value = -71;
                m_rangeStopLimitArray[7].Value = -71;

                m_rangeStateArray[8].Value = false;
            }
            else if (m_mobileCenterFrequency.Value + 4e6 < 1.88e9 && m_mobileCenterFrequency.Value - 4e6 > 1.805e9)
            {
                // Scenario 2: the whole 8 MHz gap lies inside the 1.805 to 1.88 GHz band, so the
                // band is split around it. For example, a carrier of 1.85e9 gives range 8 from
                // 1.805e9 to 1.846e9 and range 9 from 1.854e9 to 1.88e9.
                m_rangeStateArray[7].Value = true;
                m_rangeStartFrequencyArray[7].Value = 1.805e9;
                m_rangeStopFrequencyArray[7].Value = m_mobileCenterFrequency.Value - 4e6;
                m_rangeResBwArray[7].Value = 100e3;
                m_rangeVideoBwArray[7].Value = 1e6;
                m_rangeLimitModeArray[7].Value = true;
                m_rangeStartLimitArray[7].Value = -71;
                m_rangeStopLimitArray[7].Value = -71;

                m_rangeStateArray[8].Value = true;
                m_rangeStartFrequencyArray[8].Value = m_mobileCenterFrequency.Value + 4e6;
                m_rangeStopFrequencyArray[8].Value = 1.88e9;
                m_rangeResBwArray[8].Value = 100e3;
                m_rangeVideoBwArray[8].Value = 1e6;
                m_rangeLimitModeArray[8].Value = true;
                m_rangeStartLimitArray[8].Value = -71;
                m_rangeStopLimitArray[8].Value = -71;
            }
            else if (m_mobileCenterFrequency.Value + 4e6 >= 1.88e9 && m_mobileCenterFrequency.Value - 4e6 < 1.88e9)
            {
                // Scenario 3: the gap straddles 1.88 GHz, so only the part below the lower edge is
                // kept. For example, a carrier of 1.878e9 gives range 8 from 1.805e9 to 1.874e9.
                m_rangeStateArray[7].Value = true;
                m_rangeStartFrequencyArray[7].Value = 1.805e9;
                m_rangeStopFrequencyArray[7].Value = m_mobileCenterFrequency.Value - 4e6;
                m_rangeResBwArray[7].Value = 100e3;
                m_rangeVideoBwArray[7].Value = 1e6;
                m_rangeLimitModeArray[7].Value = true;
                m_rangeStartLimitArray[7].Value = -71;
                m_rangeStopLimitArray[7].Value = -71;

                m_rangeStateArray[8].Value = false;
            }
            else
            {
                // Anything else keeps the whole 1.805 to 1.88 GHz band in range 8. For example, a
                // carrier of 1.8e9 has an upper edge of 1.804e9, which is not above 1.805e9, and a
                // carrier of 2e9 lies wholly above the band.
                m_rangeStateArray[7].Value = true;
                m_rangeStartFrequencyArray[7].Value = 1.805e9;
                m_rangeStopFrequencyArray[7].Value = 1.88e9;
                m_rangeResBwArray[7].Value = 100e3;
                m_rangeVideoBwArray[7].Value = 1e6;
                m_rangeLimitModeArray[7].Value = true;
                m_rangeStartLimitArray[7].Value = -71;
                m_rangeStopLimitArray[7].Value = -71;

                m_rangeStateArray[8].Value = false;
            }
            // configure points, resolution mode, and sweep time mode for active ranges
            for (int i = 0; i < 9; i++)
            {
                m_rangeSweepTimeModeArray[i].Value = true;
                m_rangeResBwModeArray[i].Value = false;
                m_rangeVideoBwModeArray[i].Value = false;
                // Same points clamp as the other setups. Range 6 gives 10e6*2/100e3 = 200, which
                // is raised to 601, and the 1.805 to 1.88 GHz band gives 75e6*2/100e3 = 1500.
                m_rangePointsArray[i].Value = Math.Min(20001, Math.Max(601, (int)(Math.Abs(m_rangeStartFrequencyArray[i].Value - m_rangeStopFrequencyArray[i].Value) * 2 / m_rangeResBwArray[i].Value)));

                // These are calculated parameters
                _rangeCenterFrequencyArray[i].Value = (m_rangeStopFrequencyArray[i].Value + m_rangeStartFrequencyArray[i].Value) / 2;
                // Range 9 gets a center and span computed even when it is switched off, so these
                // values follow whatever start and stop it holds.
                _RangeSpanArray[i].Value = m_rangeStopFrequencyArray[i].Value - m_rangeStartFrequencyArray[i].Value;
            }

            // make all the other sweep ranges inactive
            for (int i = 9; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                m_rangeStateArray[i].Value = false;

            // Ranges beyond index 8 were turned off before this single Resolve, which closes the
            // bracket opened after the radio-device check.
            _dependencyResolver.Resolve();
        }
        #endregion
    }
}
