/*
 * Abstract base for multi-carrier occupied bandwidth measurements. CreateStateFactories fetches
 * the common-parameters adapter, which CenterFrequency and the dependency setup methods then use.
 * It must therefore run before any of them. OnSetup picks the MAC center frequency and span from
 * either the derived DoAutoSpan or the adapter's McRFBW, chooses a sweep type, runs the MAC setup
 * and then copies the resulting center and span into ObwActualCenterFrequency and ObwActualSpan,
 * which the marker handler reads. The virtual hooks throw NotImplementedException here, so a
 * subclass must override every hook that can be reached. The nested ChpAssignOperation maps
 * resolution-bandwidth shape and sweep-time rule settings onto MAC variables.
 */
using System;
using System.Collections.Generic;
using Common.DR;
using Keysight.NativeMemory.Arrays;
using BriroDor.Application;
using BriroDor.Device;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Common;
using Keysight.SA.Data;
using BriroDor.Types;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.OccupiedBW
{
    public abstract class McObw : ObwMeasurement
    {

        protected const float THRESHOLD_IN_DB = 10;
        /// <summary>
        /// Written by the derived DoAutoSpan, or zeroed in OnSetup when no carrier needs auto span.
        /// OnSetup and CreateScpiResults read it.
        /// </summary>
        protected int _numberOfActiveCarriers;

        //CHP for Auto Span related to MOCOBW
        protected SetupAssistant _setupAssistant;
        /// <summary>
        /// Filled in CreateStateFactories. Every member that reads it dereferences it without a
        /// null check.
        /// </summary>
        private ICommonParametersAdapter _paramsAdapter;

        /// <summary>
        /// Created signaled. OnChpCompleted sets it again, and Dispose releases it.
        /// </summary>
        protected readonly System.Threading.ManualResetEvent _chpMacAutoResetEvent = new System.Threading.ManualResetEvent(initialState: true);

        public McObw(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode) : base(parent, measConfig, measMode)
		{
			//SCR392343
			this.MultiCarrierEnabled = true;
		}

        #region Property
        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                // Resolved through the adapter on every read instead of being cached.
                return _paramsAdapter.RFBWCenterFrequencyParameter(this.DataDictionary);
            }
        }

        protected override int NumScpiResults
        {
            // CreateScpiResults overwrites slot 3 of these results.
            get { return 5; }
        }
        #endregion Property

        #region Method
        #region state factory related
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
		{
            // The adapter is fetched before the base call, so it is already available to members
            // that use it during or after factory creation.
            _paramsAdapter = DataDictionary.SafeGet("CommonParametersAdapterRef", true) as ICommonParametersAdapter;
			base.CreateStateFactories(factoryManager);
			factoryManager.Add(new McObwStateFactory(), true);
			// Sets 2001 sweep points as both the default and the current value.
			this.m_SweepPoints.DefaultValue = 2001;
			this.m_SweepPoints.Value = m_SweepPoints.DefaultValue;
		}
		#endregion state factory related	

        #region data handler related
        /// <summary>
        /// Creates an McObwMarkerDataHandler.
        /// </summary>
        protected override void CreateMarkerDataHandler()
        {
            // The handler reads ObwActualCenterFrequency and ObwActualSpan, which OnSetup writes
            // after each MAC setup.
            this.m_markerHandler = new McObwMarkerDataHandler(12, this.DataDictionary);
        }
        #endregion data handler related
	    #region Edit Trigger related
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The default trigger source is a one-element array holding the enum's default value.
            factoryManager.Add(new TriggerParamFactory( gateSupport: true,
                                                        dict: this.DataDictionary,
                                                        measNode: ScpiName,
                                                        useVideoTrigger: true,
                                                        useRfBurstLevelRelative: true,
                                                        supportsBBIQ: MeasConfig.SupportBBIQ,
                                                        defaultTrigSource: new TriggerSource[1],
                                                        defaultTimerSyncSource: PeriodTrigSyncSource.ChannelPower,
                                                        defaultAutoTrigState: false,
                                                        supportTriggerHoldoffType: true,
														supportsTvTrigger: false), true);
            // Built after the factory is added, so it works on the trigger parameters the factory
            // creates.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
		#endregion Edit Trigger related

		#region Measurement setup Related
        protected override void Initialize()
        {
            base.Initialize();

            //Scpi Variable Preset Values
            //Common Params States
            Span.DefaultValue = 2E+07;
            // Runs after base.Initialize, so the 20 MHz span and disabled pass/fail replace
            // whatever the base set.
            Span.Value = 2E+07;
            m_activatePassFail.DefaultValue = false;
            m_activatePassFail.Value = m_activatePassFail.DefaultValue;
        }
		#endregion  Measurement setup Related
        protected override void ConnectWithScpiAndSaveRecallMeasSetup()
        {
            base.ConnectWithScpiAndSaveRecallMeasSetup();
            // Resets the span to 20 MHz after the base has wired SCPI and save/recall.
            Span.Value = 2E+07;
        }

        protected override void InitializeSweptCommonParams()
        {
            base.InitializeSweptCommonParams();
			// Resolution bandwidth starts in manual mode at 30 kHz.
			m_ResBWAutoMan.DefaultValue = false;
			m_ResBWAutoMan.Value = m_ResBWAutoMan.DefaultValue;
			m_ResBW.DefaultValue = 30E+3;
			m_ResBW.Value = m_ResBW.DefaultValue;
        }

        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
            // Runs after the base has linked m_MacMeas, which this line needs.
            m_MacMeas.Variables["EnabledMultiCarrier"].Value = true;
        }
		protected override void AddPreselectorDepInfo()
		{
            var centerFrequencyParameter = _paramsAdapter.RFBWCenterFrequencyParameter(_dataDictionary);
            // The preselector dependency watches the adapter's center frequency parameter instead
            // of the plain one.
            DependencyResolver.Add(new IsBandZeroDepInfo(this.DataDictionary, centerFrequencyParameter,  Span, typeof(PureSuperiorCenterFrequencyDepInfo), typeof(SpanDepInfo)));
		}

		protected override void AddMicrowaePathControlDepInfos()
		{
            var centerFrequencyParameter = _paramsAdapter.RFBWCenterFrequencyParameter(_dataDictionary);
			Type[] types = {	typeof(InternalPreampOnOffDepInfo), 
							typeof(InternalPreampBandDepInfo),
							typeof(PureSuperiorCenterFrequencyDepInfo),							
							typeof(SpanDepInfo)};
            // The low-band switch bypass dependency is tied to the same adapter center frequency
            // and to the listed dependency types.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(this.DataDictionary,  centerFrequencyParameter, types));
		}

		protected override void AddTriggerDependencyInfo()
		{
            TriggerDepFactory.AddDeps(_dependencyResolver, this.DataDictionary, useVideoTrig: true, supportTriggerHoldoffType: true, useExt3: true, useExt4: true); 
		}

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
			// Restarts the measurement when span auto is switched on.
			_dependencyResolver.Add(new McObwSpanAutoManDepInfo(this, this.DataDictionary));
            var centerFrequencyParameter = _paramsAdapter.RFBWCenterFrequencyParameter(_dataDictionary);
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(centerFrequencyParameter));

			// The generic center frequency dependency registered by the base is removed by its
			// type name. PureSuperiorCenterFrequencyDepInfo, added just above, takes its place.
			DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);
        }
        protected override void Dispose(bool disposing)
        {
            // The event is released only on explicit disposal, before the base dispose runs.
            if (disposing && _chpMacAutoResetEvent != null)
            {
                _chpMacAutoResetEvent.Dispose();
            }

            base.Dispose(disposing);
        }
        protected override void OnSetup()
        {
            base.OnSetup();
            //MCOBW Auto Span related
            if ((this.DataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan")).Value == true)
            {
                double tempCenterFreq, tempSpan;
                IEnumParameter thePortParam;
                IBooleanParameter sigIdParam, m_gateStateDD;
                // Only the subclass knows whether any carrier is measured. The base NeedAutoSpan
                // throws.
                if (NeedAutoSpan)
                {
                    IDictionary<string, double> autoSpanInformation =
                        DoAutoSpan();

                    // Both keys must be present in DoAutoSpan's result, or the dictionary lookup
                    // throws.
                    tempCenterFreq = autoSpanInformation["Center Frequency"];
                    tempSpan = autoSpanInformation["Span"];
                    (m_MacMeas as MacSweptMeasBase).CenterFrequency = tempCenterFreq;
                    (m_MacMeas as MacSweptMeasBase).Span = tempSpan;
                }
                else
                {
                    (m_MacMeas as MacSweptMeasBase).CenterFrequency = this.CenterFrequency.Value;
                    (m_MacMeas as MacSweptMeasBase).Span = _paramsAdapter.McRFBW;
                    // Without measured carriers the span is the adapter's multi-carrier RF
                    // bandwidth and the carrier count is reset to zero.
                    _numberOfActiveCarriers = 0;
                }
                (DataDictionary.SafeGet<IIntParameter>("ActiveCarriers")).Value = _numberOfActiveCarriers;
                thePortParam = DataDictionary.SafeGet<IEnumParameter>("Input Port");
                sigIdParam = DataDictionary.SafeGet<IBooleanParameter>("SigID");
                m_gateStateDD = DataDictionary.SafeGet<IBooleanParameter>("GateState");
                // FFT is forced when gating is on, or when the input port is SaBbiq with SigID on.
                // In every other case the sweep type rule chooses from the current span, sweep
                // time, RBW, filter and detector.
                if (m_gateStateDD.Value || ((thePortParam.Value).Equals(SignalInput.SaBbiq) && sigIdParam.Value))
                {		//if gated true
                    this.m_SweepTypeUI.Value = AcquisitionTech.FFT;
                }
                else
                {
                    this.m_SweepTypeUI.Value = SweepTypeRule.OptimalSweepType(  Span.Value,
                                                                                m_SweepTime.Value,
                                                                                m_ResBW.Value,
                                                                                m_IFFilterType.Value,
                                                                                m_DetectorType.Value,
                                                                                GPSA.SwpTypeAutoRule.NoImpulse, false);
                }
            }
            else
            {
                (m_MacMeas as MacSweptMeasBase).CenterFrequency = this.CenterFrequency.Value;
                (DataDictionary.SafeGet<IIntParameter>("ActiveCarriers")).Value = 0;
            }

            // Setup runs after the MAC center and span are assigned. The actual-value parameters
            // are then read back from the MAC, so they show what the MAC holds after setup.
            m_MacMeas.Setup();

            (DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency")).Value = (m_MacMeas as MacSweptMeasBase).CenterFrequency;
            (DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan")).Value = (m_MacMeas as MacSweptMeasBase).Span;
        }

        protected virtual bool NeedAutoSpan
        {
            // Reached from OnSetup whenever span is on auto, so a subclass must override it.
            get { throw new NotImplementedException("NeedAutoSpan isn't implemented yet."); }
        }

        protected virtual IDictionary<string, double> DoAutoSpan()
        {
            // Called from OnSetup only after NeedAutoSpan returns true. It must return Center
            // Frequency and Span entries.
            throw new NotImplementedException("DoAutoSpan() isn't implemented yet."); 
        }

        protected virtual int GetMaxPowerCarrier(IList<float> psdPerCarrier)
        {
            throw new NotImplementedException("GetMaxPowerCarrier(...) isn't implemented yet.");
        }

        /// <summary>
        /// Sets the event on every completion.
        /// </summary>
        private void OnChpCompleted(object sender, EventArgs e)
        {
            //setting the event to let higher level methoid proceed, always
            _chpMacAutoResetEvent.Set();
        }

        protected virtual void SetChpMacParameter()
        {
            throw new NotImplementedException("SetChpMacParameter() isn't implemented yet.");
        }

        protected virtual void SetMultiCarrierInfoForAutoSpan()
        {
            throw new NotImplementedException("SetMultiCarrierInfoForAutoSpan() isn't implemented yet.");
        }

        protected override void CreateScpiResults()
        {
            // With more than one active carrier, the frequency error becomes NaN before the base
            // builds its results.
            if (_numberOfActiveCarriers > 1)
            {
                this.m_freqErrorResult.Value = double.NaN;
            }
            base.CreateScpiResults();

            //CCM order 6 for ChannelPowerScpi, 0 for frequency, 1 for amp, 2 for measure status 1=on,0=off, 3 for carrier number
            SAListValue<double> scpiResult = new SAListValue<double>(new double[] { _numberOfActiveCarriers });
            // Slot 3 is replaced by a one-element list holding the active-carrier count. Example:
            // 3 active carriers give a frequency error of NaN and a slot 3 value of [3].
            base.DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results")[3].Value = scpiResult;
        }
		#endregion Method
        #region Inner Class
        /// <summary>
        /// Setup-assistant operation for channel-power settings. The key table adds four name
        /// pairs, and Execute also sets the filter shape and sweep-time rule when the MAC exposes
        /// them.
        /// </summary>
        class ChpAssignOperation : AssignOperationBase
        {
            /// <summary>
            /// Each row pairs two names, and the rows are added to the assistant's key table as a
            /// block.
            /// </summary>
            private static readonly String[,] ChpKeyStringPair =
           {
                { "ResolutionBW", "Resolution Band Width" },
                { "VideoBW", "Video Bandwidth" },
                { "IfGainAuto", "IFGainAuto" },
                { "IfHighGain", "IFGain" }
           };

            public override void SetupKeyPairTable(SetupAssistant setupAssistant)
            {
                base.SetupKeyPairTable(setupAssistant);

                setupAssistant.AddTableEntries(ChpKeyStringPair);
            }

            public override void Execute(SetupAssistant setupAssistant)
            {
                base.Execute(setupAssistant);
                // These run after the base Execute, so they set these two MAC variables after the
                // table-driven assignments.
                AssignResolutionBwType(setupAssistant);
                AssignSweepTimeRule(setupAssistant);
            }

            private static void AssignResolutionBwType(SetupAssistant setupAssistant)
            {
                // Returns with nothing set if the parameter is missing or not an enum. Only
                // Gaussian and Flattop are mapped, so other shapes leave the MAC variable as it
                // was.
                IEnumParameter resolBWTypeParam = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as Keysight.SA.Data.IEnumParameter;
                if (resolBWTypeParam == null)
                {
                    return;
                }
                if (setupAssistant.MacVariables.Contains("ResolutionBWType"))
                {
                    switch ((FilterType)resolBWTypeParam.Value)
                    {
                        case FilterType.Gaussian:
                            setupAssistant.MacVariables["ResolutionBWType"].Value = "Gaussian";
                            break;
                        case FilterType.Flattop:
                            setupAssistant.MacVariables["ResolutionBWType"].Value = "Flattop";
                            break;
                    }
                }
            }
            private static void AssignSweepTimeRule(SetupAssistant setupAssistant)
            {
                // Same pattern as AssignResolutionBwType. Only the Normal and Accuracy rules are
                // mapped, and any other value leaves the MAC variable unchanged.
                IEnumParameter param = setupAssistant.DataDictionary.SafeGet("Auto Sweep Time Rules") as Keysight.SA.Data.IEnumParameter;
                if (param == null)
                {
                    return;
                }
                if (setupAssistant.MacVariables.Contains("SweepTimeAutoRule"))
                {
                    switch ((BriroDor.Measurements.ChannelPower.SweepTimeRule)param.Value)
                    {
                        case BriroDor.Measurements.ChannelPower.SweepTimeRule.Normal:
                            setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Normal;
                            break;
                        case BriroDor.Measurements.ChannelPower.SweepTimeRule.Accuracy:
                            setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Accuracy;
                            break;
                    }
                }
            }   
        }
        #endregion Inner Class


    }
}
