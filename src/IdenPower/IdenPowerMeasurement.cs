/*
 * Sets up and drives an iDEN power measurement on top of the VSA measurement base. It adds two
 * iDEN state factories and registers dependency records so that span, resolution bandwidth, ACP
 * and OBW settings, trigger, gate, window and measurement time are re-derived when slot format,
 * carrier configuration, playback or related choices change. During initialization it writes a
 * default into each governed parameter and then copies that default into the parameter's value.
 * Most defaults are computed by IdenPowerHelper or IdenHelper from the current dictionary, so the
 * order of the Initialize and Set calls decides which inputs each helper sees. Initialization and
 * the one-time trigger setup in Start share the _ctrlSync lock.
 */
using System.Collections;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.IdenPower
{
    // ---------------------------------------------------------------
    // Top-level measurement class
    // ---------------------------------------------------------------
    public class IdenPowerMeasurement : VsaMeasurementBase
    {
        /// <summary>
        /// MeasName is passed to the base constructor as the measurement name, and MeasFile is what
        /// MeasurementFile returns.
        /// </summary>
        public static readonly string MeasName = "IdenPower";
        public static readonly string MeasFile = "iDEN_Power.mes";


        /// <summary>
        /// Starts true and is cleared by the first Start under _ctrlSync. No code in this class
        /// sets it back to true, so trigger defaults are applied from Start only once per instance.
        /// </summary>
        bool _firstStart = true;

        public IdenPowerMeasurement(PhysicsRequestFactory phys, IApplication parentApp, IMessageService msgService,
            MeasConfig measConfig)
      : base(phys, parentApp, msgService, "iDEN Power", MeasName, "IPOWer", measConfig)
        {
            // The same handler is also called directly from OnApplicationPresetted when this
            // measurement is the current one.
            ParentApplication.MeasurementSwappedEvent += OnMeasurementSwapped;
            HelpContext = 24212;
        }

        /// <summary>
        /// Base factories are added first, then the two iDEN factories. The preset-to-standard
        /// entry must be a VsaImmediateAction: otherwise the as-cast yields null and the
        /// subscription on the next line throws a NullReferenceException.
        /// </summary>
        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);
            factoryManager.Add(new SpectralIdenStateFactory(this), true);
            factoryManager.Add(new SharedIdenStateFactory(), true);
            var PresetAction = DataDictionary[NameStringPowerIden.PresetToStd] as VsaImmediateAction;
            PresetAction.OnAction += OnPresetToStd;
        }

        /// <summary>
        /// Runs when the preset-to-standard action fires and restores this measurement's defaults.
        /// </summary>
        void OnPresetToStd()
        {
            Preset();
        }

        /// <summary>
        /// Each record names the parameter it governs plus the names of the records it depends on.
        /// Later records can list an earlier record's Name, which links them into a chain. The iDEN
        /// records are all added before the base method runs.
        /// </summary>
        protected override void ConnectRelatedDataObjects()
        {
            // The two test toggles have no superiors of their own. Their Names are used as
            // superiors by the marker records below and by the span record, so ACP and OBW marker
            // visibility follows these toggles.
            var testAcpDepInfo = new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringPowerIden.TestAcp));
            var testObwDepInfo = new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringPowerIden.TestObw));
            DependencyResolver.Add(testAcpDepInfo);
            // AcpTrc and ObwTrc are 1-based trace numbers, so subtracting 1 gives the array index.
            // For example, trace 1 uses element 0 of the visible array.
            DependencyResolver.Add(new AcpObwMarkerDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringAcp.AcpVisibleArray[AcpTrc-1]), testAcpDepInfo.Name));
            DependencyResolver.Add(testObwDepInfo);
            DependencyResolver.Add(new AcpObwMarkerDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.ObwVisibleArray[ObwTrc-1]), testObwDepInfo.Name));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringSharedIden.CarrierConfig)));
            DependencyResolver.Add(new SlotFmtDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringSharedIden.SlotFormat)));
            // PowerFrom is re-evaluated only when slot format changes.
            DependencyResolver.Add(new PowerFromDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringPowerIden.PowerFrom),
              NameStringSharedIden.SlotFormat));
            DependencyResolver.Add(new CenterFrequencyDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.InputCenter),
              new[] { NameStringSharedIden.SlotFormat, NameStringSharedIden.CarrierConfig }));

            // This one array instance is shared by the reference-bandwidth record and the three
            // per-offset ACP records, so each of them depends on slot format and carrier
            // configuration.
            var slotFmtAndCfg = new[] { NameStringSharedIden.SlotFormat, NameStringSharedIden.CarrierConfig };
            var tRefBw = DataDictionary[NameStringAcp.AcpRefBwArray[AcpTrc - 1]] as IFrequencyParameter;
            DependencyResolver.Add(new AcpRefBwDepInfo(this, tRefBw, slotFmtAndCfg));

            // Collects every name the input span depends on: slot format, carrier configuration,
            // both test toggle records and the keys of the three ACP per-offset arrays. That is
            // seven names, added across the next lines.
            var overallDependencies = new ArrayList();
            overallDependencies.Add(NameStringSharedIden.SlotFormat);
            overallDependencies.Add(NameStringSharedIden.CarrierConfig);
            overallDependencies.Add(testAcpDepInfo.Name);
            overallDependencies.Add(testObwDepInfo.Name);
            // These as-casts need the entries to have the named array types; otherwise the Key
            // accesses below throw.
            var tOnSetting = DataDictionary[NameStringAcp.AcpOnArray[AcpTrc - 1]] as IBooleanParameterArray;
            var tOffsetSetting = DataDictionary[NameStringAcp.AcpOffsetArray[AcpTrc - 1]] as IFrequencyParameterArray;
            var tBwSetting = DataDictionary[NameStringAcp.AcpBwArray[AcpTrc - 1]] as IFrequencyParameterArray;
            overallDependencies.Add(tOnSetting.Key);
            DependencyResolver.Add(new AcpAdjOnDepInfo(this, tOnSetting.Key, slotFmtAndCfg));
            overallDependencies.Add(tOffsetSetting.Key);
            DependencyResolver.Add(new AcpOffsetDepInfo(this, tOffsetSetting.Key, slotFmtAndCfg));
            overallDependencies.Add(tBwSetting.Key);
            DependencyResolver.Add(new AcpAdjBwDepInfo(this, tBwSetting.Key, slotFmtAndCfg));

            var obwThresholdDependsOnAllInfo = new[] {NameStringSharedIden.SlotFormat, NameStringSharedIden.CarrierConfig};
            DependencyResolver.Add(new ObwTestLimitDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.ObwThresholdArray[ObwTrc - 1]),
              obwThresholdDependsOnAllInfo));
            // ToArray(typeof(string)) produces a string[] of the seven collected names, so span is
            // recalculated when any of them changes.
            DependencyResolver.Add(new SpanDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.InputSpan),
              overallDependencies.ToArray(typeof(string)) as string[]));
            // Contiguous slots and playback become plain superiors that the trigger, window and
            // gate records below can name.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringPowerIden.ContigSlots)));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, DataDictionary.SafeGet<IParameter>(NameStringRecord.PlaybackOn)));
            // Measurement time depends on slot format alone.
            string[] slotFmtInfo = { NameStringSharedIden.SlotFormat };
            DependencyResolver.Add(new IdenPowerMeasTimeDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.TimeMainLength), slotFmtInfo));

            // Both the live and the recording trigger type follow playback, slot format and
            // contiguous slots.
            var externalAndCont = new string[] { NameStringRecord.PlaybackOn, NameStringSharedIden.SlotFormat, NameStringPowerIden.ContigSlots };
            DependencyResolver.Add(new IdenPowerTriggerTypeDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.TriggerType), externalAndCont));
            DependencyResolver.Add(new IdenPowerRecTriggerTypeDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringRecord.RecTrigType), externalAndCont));
            // The window and gate-enable records also depend on PowerFrom, in addition to the
            // three trigger inputs.
            var allMeasInfo = new[] { NameStringRecord.PlaybackOn, NameStringSharedIden.SlotFormat, NameStringPowerIden.ContigSlots, NameStringPowerIden.PowerFrom};
            var unipara = DataDictionary.SafeGet<IParameter>(NameStringNewMeas.FftWindowType);
            var fftWdinType = new IdenPowerFFTWindowTypeDepInfo(this, unipara, allMeasInfo);
            DependencyResolver.Add(fftWdinType);
            unipara = DataDictionary.SafeGet<IParameter>(NameStringMeas.GateEnable);
            var gateOn = new IdenPowerGateEnableDepInfo(this, unipara, allMeasInfo);
            DependencyResolver.Add(gateOn);
            // Gate length and delay depend on slot format only.
            string[] dependOnBreak = { NameStringSharedIden.SlotFormat };
            DependencyResolver.Add(new IdenPowerGateLenDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.GateLength), dependOnBreak));
            DependencyResolver.Add(new IdenPowerGateDelayDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.GateDelay), dependOnBreak));
            unipara = DataDictionary.SafeGet<IParameter>(NameStringNewMeas.GateWindowType);
            var gateWindow = new IdenPowerGateWindowDepInfo(this, unipara, allMeasInfo);
            DependencyResolver.Add(gateWindow);
            // Resolution bandwidth lists the Names of the FFT window, gate window and gate enable
            // records. Those records are held in locals for this purpose, so RBW is recomputed
            // after any of them changes.
            var dependOnResBw = new string[] { NameStringSharedIden.SlotFormat, fftWdinType.Name, gateWindow.Name, gateOn.Name};
            DependencyResolver.Add(new IdenPowerResBWDepInfo(this, DataDictionary.SafeGet<IParameter>(NameStringMeas.ResBW), dependOnResBw));
            base.ConnectRelatedDataObjects();
        }

        /// <summary>
        /// The ACP trace number, 1-based, as supplied by IdenPowerHelper.
        /// </summary>
        internal int AcpTrc
        {
            get
            {
                return IdenPowerHelper.AcpTrc;
            }
        }

        /// <summary>
        /// The OBW trace number, also 1-based.
        /// </summary>
        internal int ObwTrc
        {
            get
            {
                return IdenPowerHelper.ObwTrc;
            }
        }

        /// <summary>
        /// Evaluated against the current dictionary on every access, so the result follows the
        /// latest settings.
        /// </summary>
        internal bool IsContiguous
        {
            get
            {
                return IdenPowerHelper.IsContiguous(this.DataDictionary);
            }
        }

        bool IsInboundRandom
        {
            get
            {
                return IdenHelper.IsInboundRandom(this.DataDictionary);
            }
        }

        bool IsInboundReserved
        {
            get
            {
                return IdenHelper.IsInboundReserved(this.DataDictionary);
            }
        }

        bool IsOutbound
        {
            get
            {
                return IdenHelper.IsOutbound(this.DataDictionary);
            }
        }

        bool IsRecording
        {
            get
            {
                return IdenPowerHelper.IsRecording(this.DataDictionary);
            }
        }

        bool IsPowerFullSignal
        {
            get
            {
                return IdenPowerHelper.IsPowerFullSignal(this.DataDictionary);
            }
        }

        bool UseGate
        {
            get
            {
                return IdenPowerHelper.UseGate(this.DataDictionary);
            }
        }

        bool UseUniformWindow
        {
            get
            {
                return IdenPowerHelper.UseUniformWindow(this.DataDictionary);
            }
        }

        /// <summary>
        /// Gate length and delay come from IdenHelper and gate enable comes from UseGate. Each
        /// value is stored as the default and then copied into the value, so a later preset
        /// restores the same values.
        /// </summary>
        internal void SetGating()
        {
            var gateLen = this.DataDictionary[NameStringMeas.GateLength] as ITimeParameter;
            gateLen.DefaultValue = DefaultGateLen;
            gateLen.Value = gateLen.DefaultValue;

            var gateDly = this.DataDictionary[NameStringMeas.GateDelay] as ITimeParameter;
            gateDly.DefaultValue = this.DefaultGateDelay;
            gateDly.Value = gateDly.DefaultValue;

            var gateOn = this.DataDictionary[NameStringMeas.GateEnable] as IBooleanParameter;
            gateOn.DefaultValue = this.UseGate;
            gateOn.Value = gateOn.DefaultValue;
        }

        /// <summary>
        /// The measurement time default comes from IdenPowerHelper.GetMeasTime, read from the
        /// dictionary when this method is called.
        /// </summary>
        internal void SetTimeLen()
        {
            var timeLen = this.DataDictionary[NameStringMeas.TimeMainLength] as ITimeParameter;
            timeLen.SaveRecallType = 22;
            timeLen.DefaultValue = this.DefaultMeasTime;
            timeLen.Value = timeLen.DefaultValue;
        }

        /// <summary>
        /// Picks a Uniform FFT window when UseUniformWindow is true and a Gaussian window
        /// otherwise. The value then follows the chosen default.
        /// </summary>
        internal void SetWindow()
        {
            var fftWindow = this.DataDictionary[NameStringNewMeas.FftWindowType] as IEnumParameter;
            if (this.UseUniformWindow)
            {
                fftWindow.DefaultValue = FftWindowType.Uniform;
            }
            else
            {
                fftWindow.DefaultValue = FftWindowType.Gaussian;
            }
            fftWindow.Value = fftWindow.DefaultValue;
        }


        /// <summary>
        /// iChan is 1-based. InitializeACP passes ii + 1 for array element ii.
        /// </summary>
        double DefaultAdjBW(int iChan)
        {
            return IdenPowerHelper.GetAdjBW(DataDictionary, iChan);
        }

        double DefaultAdjOffset(int iChan)
        {
            return IdenPowerHelper.GetAdjOffset(DataDictionary, iChan);
        }

         bool DefaultAdjOn(int iChan)
        {
            return IdenPowerHelper.AdjOn(DataDictionary, iChan);
        }

        double DefaultResBW
        {
            get
            {
                return IdenPowerHelper.GetResBW(DataDictionary);
            }
        }

        double DefaultGateDelay
        {
            get
            {
                return IdenHelper.GetGateDelay(DataDictionary);
            }
        }

        double DefaultGateLen
        {
            get
            {
                return IdenHelper.GetGateLen(DataDictionary);
            }
        }

        internal double DefaultMeasTime
        {
            get
            {
                return IdenPowerHelper.GetMeasTime(DataDictionary);
            }
        }

        double DefaultRefBW
        {
            get
            {
                return IdenPowerHelper.GetRefBW(DataDictionary);
            }
        }

        /// <summary>
        /// A fixed helper value, not read from the dictionary.
        /// </summary>
        double DefaultAcpLimit
        {
            get
            {
                return IdenPowerHelper.AdjLimit;
            }
        }

        /// <summary>
        /// Configures the ACP trace: makes it visible, sets the reference bandwidth, and sets
        /// on/offset/bandwidth for each adjacent channel. Only the first limit entry is enabled and
        /// given DefaultAcpLimit.
        /// </summary>
        void InitializeACP()
        {
            int iACP = AcpTrc - 1;

            var showACP = DataDictionary.SafeGet<IBooleanParameter>(NameStringAcp.AcpVisibleArray[iACP]);
            showACP.DefaultValue = true;
            showACP.Value = showACP.DefaultValue;

            var refbw = DataDictionary.SafeGet<IFrequencyParameter>(NameStringAcp.AcpRefBwArray[iACP]);
            refbw.DefaultValue = DefaultRefBW;
            refbw.Value = refbw.DefaultValue;

            var tonSetting = DataDictionary.SafeGet<IBooleanParameterArray>(NameStringAcp.AcpOnArray[iACP]);
            var toffsetSetting = DataDictionary.SafeGet<IFrequencyParameterArray>(NameStringAcp.AcpOffsetArray[iACP]);
            var tbwSetting = DataDictionary.SafeGet<IFrequencyParameterArray>(NameStringAcp.AcpBwArray[iACP]);
            // The loop bound is the size of the on-array, and the same index is used for the
            // offset and bandwidth arrays, so those arrays must hold at least that many elements.
            // For example, with Size 3 the helpers are called for channels 1, 2 and 3.
            for (int ii = 0; ii < tonSetting.Size; ++ii)
            {
                tonSetting[ii].DefaultValue = DefaultAdjOn(ii + 1);
                tonSetting[ii].Value = tonSetting[ii].DefaultValue;
                toffsetSetting[ii].DefaultValue = DefaultAdjOffset(ii + 1);
                toffsetSetting[ii].Value = toffsetSetting[ii].DefaultValue;
                tbwSetting[ii].DefaultValue = DefaultAdjBW(ii + 1);
                tbwSetting[ii].Value = tbwSetting[ii].DefaultValue;
            }

            var tonLimits = DataDictionary.SafeGet<IBooleanParameterArray>(NameStringAcp.AcpLimitsOnArray[iACP]);
            var limits = DataDictionary.SafeGet<IDoubleParameterArray>(NameStringAcp.AcpLimitsArray[iACP]);
            tonLimits[0].DefaultValue = true;
            tonLimits[0].Value = tonLimits[0].DefaultValue;
            limits[0].DefaultValue = DefaultAcpLimit;
            limits[0].Value = limits[0].DefaultValue;
        }

        /// <summary>
        /// Turns on arbitrary RBW and selects the Fixed RBW type. It then sets window, gating,
        /// measurement time and trigger before computing the RBW default last, so a helper that
        /// reads those parameters from the dictionary sees the values just written.
        /// </summary>
        void InitializeMeasSetup()
        {
            var dictionary = this.DataDictionary;

            var resBwArb = dictionary[NameStringMeas.ResBWArb] as IBooleanParameter;
            resBwArb.DefaultValue = true;
            resBwArb.Value = resBwArb.DefaultValue;

            var rbwType = dictionary[NameStringMeas.RbwType] as IEnumParameter;
            rbwType.DefaultValue = RBWType.Fixed;
            rbwType.Value = rbwType.DefaultValue;

            SetWindow();

            SetGating();

            SetTimeLen();

            InitializeTrigger();

            IFrequencyParameter resBw = dictionary[NameStringMeas.ResBW] as IFrequencyParameter;
            resBw.DefaultValue = DefaultResBW;
            resBw.Value = resBw.DefaultValue;
        }

        /// <summary>
        /// Makes the OBW trace visible. The threshold and its on flag are set for every trace index
        /// up to MAX_NUM_TRACE_COUNT, not only for ObwTrc.
        /// </summary>
        void InitializeOBW()
        {
            IBooleanParameter tonParam = DataDictionary[NameStringMeas.ObwVisibleArray[ObwTrc-1]] as IBooleanParameter;
            tonParam.DefaultValue = true;
            tonParam.Value = tonParam.DefaultValue;

            for (int ii = 0; ii < MAX_NUM_TRACE_COUNT; ++ii)
            {
                //obw limits
                var param = DataDictionary.SafeGet<IParameter>(NameStringMeas.ObwThresholdArray[ii]);
                // GetObwLimit is evaluated again on each pass with the same dictionary.
                param.DefaultValue = IdenPowerHelper.GetObwLimit(DataDictionary);
                param.Value = param.DefaultValue;
                var onParam = DataDictionary.SafeGet<IParameter>(NameStringMeas.ObwThresholdOnArray[ii]);
                onParam.DefaultValue = true;
                onParam.Value = onParam.DefaultValue;
            }
        }

        /// <summary>
        /// Holding _ctrlSync keeps this sequence from interleaving with the first-start trigger
        /// setup in Start. Span and OBW are set before ACP, and the measurement setup runs last.
        /// </summary>
        void InitializeMeas()
        {
            lock (_ctrlSync)
            {
                this.InitializeAverage();
                this.InitializeSpan();
                this.InitializeOBW();
                this.InitializeACP();
                this.InitializeMeasSetup();
            }
        }

        /// <summary>
        /// Averaging is enabled with exponential mode and RmsExp type. The count comes from
        /// IdenHelper.DefaultAverageNum, cast to int.
        /// </summary>
        internal void InitializeAverage()
        {
            var avgOn = this.DataDictionary[NameStringNewMeas.AvgEnable] as IBooleanParameter;
            avgOn.DefaultValue = true;
            avgOn.Value = avgOn.DefaultValue;

            var avg = this.DataDictionary[NameStringMeas.NumberOfAverages] as IIntParameter;
            avg.DefaultValue = (int)IdenHelper.DefaultAverageNum;
            avg.Value = avg.DefaultValue;

            var avgMode = this.DataDictionary[NameStringNewMeas.AvgMode] as IEnumParameter;
            avgMode.DefaultValue = AvgMode.Exponential;
            avgMode.Value = avgMode.DefaultValue;

            var avgType = this.DataDictionary[NameStringMeas.AverageType] as IEnumParameter;
            avgType.DefaultValue = AverageStyle.RmsExp;
            avgType.Value = avgType.DefaultValue;
        }

        internal void InitializeSpan()
        {
            var span = this.DataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
            span.DefaultValue = IdenPowerHelper.DefaultSpan(this.DataDictionary);
            span.Value = span.DefaultValue;
        }

        /// <summary>
        /// Sets the recording trigger and the live trigger in turn. Both use the power trigger
        /// delay and the common holdoff. The recording holdoff type is Above, while the video
        /// holdoff type is Below. This method is called from measurement setup and again from the
        /// first Start.
        /// </summary>
        internal void InitializeTrigger()
        {
            var dictionary = this.DataDictionary;
            var enumParam = dictionary[NameStringRecord.RecTrigType] as IEnumParameter;
            // The recording trigger type is chosen by IdenPowerHelper from the current dictionary,
            // so it reflects settings written before this call.
            enumParam.DefaultValue = IdenPowerHelper.GetRecordingTriggerType(this.DataDictionary);
            enumParam.Value = enumParam.DefaultValue;

            var onOffParam = dictionary[NameStringRecord.RecTrigDelayEnable] as IBooleanParameter;
            onOffParam.DefaultValue = true;
            onOffParam.Value = onOffParam.DefaultValue;
            var doubleParam = dictionary[NameStringRecord.RecTrigDelayMxa] as IDoubleParameter;
            doubleParam.DefaultValue = IdenHelper.DefaultTrigDelayForPower;
            doubleParam.Value = doubleParam.DefaultValue;

            onOffParam = dictionary[NameStringRecord.RecTrigHoldoffEnable] as IBooleanParameter;
            onOffParam.DefaultValue = true;
            onOffParam.Value = onOffParam.DefaultValue;

            enumParam = dictionary[NameStringRecord.RecTrigHoldoffType] as IEnumParameter;
            enumParam.DefaultValue = TriggerHoldoffType.Above;
            enumParam.Value = enumParam.DefaultValue;

            doubleParam = dictionary[NameStringRecord.RecTrigHoldoffMxa] as IDoubleParameter;
            doubleParam.DefaultValue = IdenHelper.DefaultTrigHoldOff;
            doubleParam.Value = doubleParam.DefaultValue;

            enumParam = dictionary[NameStringMeas.TriggerType] as IEnumParameter;
            // The live trigger type comes from a separate helper from the recording trigger type.
            enumParam.DefaultValue = IdenPowerHelper.GetUnRecordingTriggerType(this.DataDictionary);
            enumParam.Value = enumParam.DefaultValue;

            onOffParam = dictionary[NameStringNewMeas.TriggerVidDelayEnable] as IBooleanParameter;
            onOffParam.DefaultValue = true;
            onOffParam.Value = onOffParam.DefaultValue;
            doubleParam = dictionary[NameStringNewMeas.TriggerVidDelay] as IDoubleParameter;
            doubleParam.DefaultValue = IdenHelper.DefaultTrigDelayForPower;
            doubleParam.Value = doubleParam.DefaultValue;

            onOffParam = dictionary[NameStringNewMeas.TriggerVidHoldoffEnable] as IBooleanParameter;
            onOffParam.DefaultValue = true;
            onOffParam.Value = onOffParam.DefaultValue;
            enumParam = dictionary[NameStringNewMeas.TriggerVidHoldoffType] as IEnumParameter;
            enumParam.DefaultValue = TriggerHoldoffType.Below;
            enumParam.Value = enumParam.DefaultValue;
            doubleParam = dictionary[NameStringNewMeas.TriggerVidHoldoff] as IDoubleParameter;
            doubleParam.DefaultValue = IdenHelper.DefaultTrigHoldOff;
            doubleParam.Value = doubleParam.DefaultValue;
        }

        /// <summary>
        /// numChannels is ignored, and the same file name is returned for any channel count.
        /// </summary>
        public override string MeasurementFile(int numChannels)
        {
            return MeasFile;
        }

        void OnMeasurementSwapped(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Base preset handling runs first. The swap handler is then invoked only if this instance
        /// is the application's current measurement.
        /// </summary>
        protected override void OnApplicationPresetted(object sender, System.EventArgs e)
        {
            base.OnApplicationPresetted(sender, e);
            if (ParentApplication.CurrentMeasurement == this)
            {
                OnMeasurementSwapped(ParentApplication, null);
            }
        }

        public override void Preset(SaveRecallType type)
        {
            base.Preset(type);
        }

        /// <summary>
        /// Every measurement default is written here, before the base initialization proceeds.
        /// </summary>
        public override void MeasurementBeforeInitialize()
        {
            this.InitializeMeas();
        }

        /// <summary>
        /// Trigger defaults are applied on the first start only, before the base start runs;
        /// later starts keep the user's trigger settings.
        /// </summary>
        public override void Start()
        {
            lock (_ctrlSync)
            {
                if (_firstStart)
                {
                    _firstStart = false;
                    this.InitializeTrigger();
                }
            }
            // Called after the lock is released, so _ctrlSync is not held while the base start
            // runs.
            base.Start();
        }

        /// <summary>
        /// Maps read/fetch index 1 to 53 and index 2 to 61 before delegating. Any other index
        /// passes through unchanged, so index 3 reaches the base as 3.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            var measResult = index;
            if (index == 1)
            {
                measResult = 53;
            }
            else if (index == 2)
            {
                measResult = 61;
            }

            return base.UpdateMeasReadFetchData(measResult);
        }

        /// <summary>
        /// Defaults to WideOffset and switches to FastTuning only when the platform database holds
        /// an LOMapping entry of type SingleLoopTriStateLoMapping.
        /// </summary>
        public override PhNoiseOptHwParmType PhNoiseOptDefault
        {
            get
            {
                var retVal = PhNoiseOptHwParmType.WideOffset;


                // The direct cast requires the PlatformDatabase entry to be a Hashtable. If the
                // entry is a different type, an InvalidCastException is thrown.
                var platformDatasTable = (Hashtable)DataDictionary["PlatformDatabase"];
                if (platformDatasTable.Contains("LOMapping"))
                {
                    // The is-check guards against other ILoMapping types. The cast to ILoMapping
                    // itself requires the stored object to implement that interface.
                    var tLoMapping = (BriroDor.PlatformDatabase.ILoMapping)platformDatasTable["LOMapping"];
                    if (tLoMapping is BriroDor.PlatformDatabase.SingleLoopTriStateLoMapping)
                    {
                        retVal = PhNoiseOptHwParmType.FastTuning;
                    }
                }
                return retVal;
            }
        }
    }
}
