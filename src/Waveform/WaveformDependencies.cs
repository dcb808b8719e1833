/*
 * Defines the dependency objects for the waveform measurement's averaging, ADC, filter, block-size
 * and center-frequency settings, plus LTE-Advanced waveform classes that set their own defaults.
 * Each DepInfo class takes one parameter from the data dictionary by name. It passes that
 * parameter, with an optional list of dep-info types it follows, to its base, then overrides
 * FirstChange or Adjust to recompute the parameter's value or Enabled state. The
 * hardware-averaging classes use the option check and the sample-rate and capture-time condition,
 * and the auto flag follows the enable state they produce. The two center-frequency handlers turn
 * the clip limits and platform data into a trimmed min/max range and a default value.
 */
using BriroDor.InstInterfaces;
using BriroDor.Licensing;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections;

using static Keysight.SA.InstConfInterfaces.HwPlatformConfigHelper;

namespace BriroDor.Measurements.Waveform
{
    #region AvgType

    /// <summary>
    /// Registers the "Average Type Auto" flag with no superiors and no overrides, so all behavior
    /// comes from the base class.
    /// </summary>
    public class AvgTypeAutoDepInfo : DataObjDepInfo
    {
        public AvgTypeAutoDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("Average Type Auto"), data)
        { }
    }

    #endregion AvgType

    #region HwAveraging

    public class HwAveragingDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior types passed to the base: the IF path, input port, sample rate and capture time
        /// are the inputs the hardware-averaging enable check is tied to.
        /// </summary>
        private readonly static Type[] m_superiors = new Type[] { typeof(IFPathSelectionDepInfo),
                                                                  typeof(SignalInputPortDepInfo),
                                                                  typeof(SampleRateDepInfo),
                                                                  typeof(CaptureTimeDepInfo) };

        /// <summary>
        /// Same object as _externalObj, held as an int parameter so Value, DefaultValue and Enabled
        /// can be set without casting.
        /// </summary>
        private IIntParameter m_HwAvg;

        private IEnumParameter m_TrigSource;

        private ITimeParameter m_PeriodicTimerPeriod;

        private ActiveIFDatabase _activeIFDB;

        public HwAveragingDepInfo(IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("HwAveraging"), data, m_superiors)
        {
            m_HwAvg = _externalObj as IIntParameter;
            // Enable toggles on the averaging parameter are routed into the base OnChanged
            // handler; DisconnectEvents removes this subscription.
            m_HwAvg.EnabledChanged += new EventHandler(this.OnChanged);

            m_TrigSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_PeriodicTimerPeriod = data.SafeGet<ITimeParameter>("Periodic Timer Period");

            _activeIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // The Presetted subscription makes a preset re-run the sample-rate and capture-time
            // check that Adjust also uses.
            base._data.Presetted += OnData_Presetted;
        }

        private void OnData_Presetted(object sender, EventArgs e)
        {
            m_HwAvg.Enabled = HwAvgUtilities.CheckHwAvgCondition(base._data, "WAV_SampleRate", "WAV_CaptureTime");
        }

        public override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removes the EnabledChanged handler added in the constructor, after the base
            // disconnects its own events.
            m_HwAvg.EnabledChanged -= this.OnChanged;
        }

        public override void FirstChange()
        {
            // With the hardware vector-average option missing, an error is posted on every
            // FirstChange, but the parameter is only changed if it is still enabled.
            if (!IFPathStateHelpers.IsHWVectorAverageAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                if (m_HwAvg.Enabled)
                {
                    // The count is returned to its default while the parameter is still enabled,
                    // and only then disabled.
                    m_HwAvg.Value = m_HwAvg.DefaultValue;
                    m_HwAvg.Enabled = false;
                }
            }
            else
            {
                // With the option present, enablement is decided only by the sample-rate and
                // capture-time condition on "WAV_SampleRate" and "WAV_CaptureTime".
                m_HwAvg.Enabled = HwAvgUtilities.CheckHwAvgCondition(_data, "WAV_SampleRate", "WAV_CaptureTime");
            }

            return;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Both parts must hold. For example, the option is installed but the condition fails
            // for the current capture time, so the result is false.
            bool newHwAvgEnabled = IFPathStateHelpers.IsHWVectorAverageAvailable
                && HwAvgUtilities.CheckHwAvgCondition(_data, "WAV_SampleRate", "WAV_CaptureTime");

            // The advisory is posted only when averaging is currently on and the new enable state
            // is false. It is not posted when averaging is already off or stays available.
            bool HwAvg_needToWarn = WavStateHelpers.IsHwAvgOn(_data) && !newHwAvgEnabled;

            if (HwAvg_needToWarn)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.HW_VECTOR_AVERAGE_NOT_AVAILABLE));
            }

            // The new state is written after the warning is decided, so IsHwAvgOn is checked
            // before Enabled changes.
            m_HwAvg.Enabled = newHwAvgEnabled;
        }
    }

    #endregion HwAveraging

    #region HwAveragingAuto

    public class HwAveragingAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The superiors include HwAveragingDepInfo and WavTriggerSourceDepInfo, because this flag
        /// copies the averaging enable state and reacts to trigger-source changes.
        /// </summary>
        private readonly static Type[] m_superiors = new Type[] { typeof(WavTriggerSourceDepInfo),
                                                                  typeof(HwAveragingDepInfo),
                                                                  typeof(IFPathSelectionDepInfo),
                                                                  typeof(SignalInputPortDepInfo),
                                                                  typeof(SampleRateDepInfo),
                                                                  typeof(CaptureTimeDepInfo) };

        private IBooleanParameter m_HwAvgAuto;
        private IIntParameter m_HwAvg;
        private TriggerSourceSetParameter m_TrigSource;

        public HwAveragingAutoDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("HwAveragingAuto"), data, m_superiors)
        {
            m_HwAvgAuto = _externalObj as IBooleanParameter;
            m_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");

            m_TrigSource = data.SafeGet<TriggerSourceSetParameter>("TriggerSource");
        }

        public override void FirstChange()
        {
            // Only calls the base behavior, with no extra first-change handling.
            base.FirstChange();
        }

        public override void Adjust()
        {
            base.Adjust();

            // The auto flag is enabled exactly when the hardware-averaging count is enabled.
            m_HwAvgAuto.Enabled = m_HwAvg.Enabled;

            // Instigator is the dep info that started this resolution. When it is null, only the
            // enable copy above runs.
            if(_dependencyResolver.Instigator != null)
            {
                string dep_name = _dependencyResolver.Instigator.Name;

                // The match is made on the type name string, so only a change that starts from the
                // waveform trigger-source dep info can clear the auto flag.
                if (dep_name == typeof(WavTriggerSourceDepInfo).Name)
                {
                    // A selected key change is in progress on TriggerSource. Don't adjust the HWA.
                    bool keyChangeInProcess = m_TrigSource.SelectedKeyChangeInProcess;
                    if (!keyChangeInProcess)
                    {
                        // Example: averaging is on, the trigger source just changed to an external
                        // source, and no key change is running, so auto is set false. With
                        // FreeRun, or with averaging off, auto is left as is.
                        if (WavStateHelpers.IsHwAvgOn(_data) && m_TrigSource.Value != TriggerSource.FreeRun)
                        {
                            m_HwAvgAuto.Value = false;
                        }
                    }
                }
            }
        }
    }

    #endregion HwAveragingAuto

    #region AvgMode

    /// <summary>
    /// A thin wrapper for "Average Mode" with no superiors or overrides.
    /// </summary>
    public class AvgModeDepInfo : DataObjDepInfo
    {
        public AvgModeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Average Mode"), data)
        { }
    }

    #endregion AvgMode

    #region AvgState

    /// <summary>
    /// A thin wrapper for "Average State" with no superiors or overrides.
    /// </summary>
    public class AvgStateDepInfo : DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("Average State"), data)
        { }
    }

    #endregion AvgState

    #region AvgNumber

    /// <summary>
    /// A thin wrapper for "Average Number" with no superiors or overrides.
    /// </summary>
    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("Average Number"), data)
        { }
    }

    #endregion AvgNumber

    #region LTE ADV Waveform

    /// <summary>
    /// LteAdvWaveform
    /// </summary>
    public class LteAdvWaveform : McWaveform
    {
        #region public

        /// <summary>
        /// Constructor for an LteAdvWaveform  
        /// </summary>
        /// <param name="parent">The instrument framework object this object is added to</param>
        public LteAdvWaveform(IApplication parent, Xsa.Measurement.Core.WaveformMeasConfig measConfig) : base(parent, measConfig)
        { }

        #endregion public

        #region protected
        /// <summary>
        /// CreateStateFactory creates the instance of the state factory base used to create state objects
        /// </summary>
        /// <param name="factoryManager">The factory manager that should contain any state factory objects associated with this measurement</param>
        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);

            // The shared-carrier state factory is added after the base factories have been
            // created.
            factoryManager.Add(new BriroDor.Measurements.LteAdvCommon.LteAdvSharedCarrierParamsStateFactory(this, true, true), true);
        }

        /// <summary>
        /// Add logic to control measurement setup parameters
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The mode-setup restart dep infos are added to the same resolver, after the base
            // measurement's dep infos.
            BriroDor.LteAdv.LteAdvUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
        }


        /// <summary>
        /// Setup RPG steps and other params common to LTE and ADV modes
        /// </summary>
        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();
            
            // The RPG step provider is adjusted before "Center Frequency" gets its own step
            // provider below.
            CenterFrequencyRpgStepProvider.AdjustCenterFrequencyRpgStepProvider(DataDictionary);

            IDoubleParameter parm = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency");
            parm.StepProvider = new CenterFrequencyStepProvider(DataDictionary);

            parm = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency Step");
            // The step is limited to between 1 and 1e9 with a default of 5e6. Value is set to the
            // default right away, so the new default takes effect now rather than at the next
            // preset.
            parm.MaxValue = 1e9;
            parm.MinValue = 1;
            parm.DefaultValue = 5e6;
            parm.Value = parm.DefaultValue;

            // Looked up as a plain IParameter, so the default and value are given as objects; here
            // both are true.
            IParameter encParm = DataDictionary.SafeGet<IParameter>("Center Frequency Step State");
            encParm.DefaultValue = true;
            encParm.Value = encParm.DefaultValue;

            encParm = DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
            encParm.DefaultValue = 6e6;
            encParm.Value = encParm.DefaultValue;

            encParm = DataDictionary.SafeGet<IParameter>("WAV_CaptureTime");
            encParm.DefaultValue = 10e-3;
            encParm.Value = encParm.DefaultValue;

            // Trigger defaults are set through a virtual method, so TddLteAdvWaveform can choose a
            // different source while everything else in this setup stays the same.
            InitializeTriggerSource();

            //Setup Periodic Timer parameters
            ITimeParameter periodicTimerPeriodParm = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            // The periodic timer period's default and current value both come from the LTE
            // mode-setup frame constant.
            periodicTimerPeriodParm.DefaultValue = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;
            periodicTimerPeriodParm.Value = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;

            IEnumParameter periodicTimerSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // The periodic timer is synchronized to RF burst by default and right now.
            periodicTimerSyncSource.DefaultValue = (PeriodTrigSyncSource)PeriodTrigSyncSource.RfBurst;
            periodicTimerSyncSource.Value = (PeriodTrigSyncSource)PeriodTrigSyncSource.RfBurst;

            ITimeParameter triggerHoldoffParam = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
            IBooleanParameter triggerHoldoffStateParam = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
            // Holdoff is switched on, and its length is set from the LTE periodic-timer sync
            // constant, both as default and as current value.
            triggerHoldoffStateParam.DefaultValue = true;
            triggerHoldoffStateParam.Value = true;
            triggerHoldoffParam.DefaultValue = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
            triggerHoldoffParam.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;


        }

        /// <summary>
        /// Sets the default values for triggering
        /// </summary>
        protected virtual void InitializeTriggerSource()
        {
            var triggerSourceParam = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // default(TriggerSource) is the enum's zero value, and it is applied through the
            // helper as the default for the trigger-source parameter.
            TriggerUtils.SetAllTrigSrcDefaultValues(triggerSourceParam, default(TriggerSource));
        }

        #endregion protected
    }
    #endregion LTE ADV Waveform

    #region TddLteAdvWaveform

    /// <summary>
    /// Differs from LteAdvWaveform only in how the default trigger source is chosen.
    /// </summary>
    public class TddLteAdvWaveform : LteAdvWaveform
    {
        /// <summary>
        /// Constructor for an TddLteAdvWaveform
        /// </summary>
        /// <param name="parent">The instrument framework object this object is added to</param>
        public TddLteAdvWaveform(IApplication parent, Xsa.Measurement.Core.WaveformMeasConfig measConfig) : base(parent, measConfig)
        { }

        /// <summary>
        /// Sets the default values for triggering
        /// </summary>
        protected override void InitializeTriggerSource()
        {
            var triggerSourceParam = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            var platformDatabase = DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // The flags are read from the "PlatformDatabase" hashtable stored in the data
            // dictionary.
            bool licensed_trigger = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available");
            var prodFamily = LicenseUtil.InstrumentProductFamily;
            bool External1_trigger = platformDatabase.SafeGet<bool>("External1 Trigger Available");

            // Default to External TTL; use the protocol frame-aligned trigger when External 1 is not available,
            // the frame-aligned event is available and the product family is UXA
            var trigger = TriggerSource.ExternalTtl;
            // Example: a UXA with no External 1 trigger but with the frame-aligned event gets
            // Protocol1AlignedExt1. If any of the three conditions fails, the default stays
            // ExternalTtl.
            if (!External1_trigger && licensed_trigger && prodFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.UXA)
            {
                trigger = TriggerSource.Protocol1AlignedExt1;
            }
            TriggerUtils.SetAllTrigSrcDefaultValues(triggerSourceParam, trigger);
        }
    }
    #endregion TddLteAdvWaveform

    #region AdcDither

    /// <summary>
    /// Follows AdcDitherStateDepInfo, while that class lists this one among its superiors, so the
    /// dither auto flag and the dither state are tied to each other.
    /// </summary>
    public class AdcDitherAutoDepInfo : AdcDitherAutoDepInfoBase
    {
        private IBooleanParameter _adcDitherAuto;
        private ActiveIFDatabase _activeIfDb;

        public AdcDitherAutoDepInfo(IDataDictionary data) : base (
            data.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto"),
            data,
            new Type[]
            {
                typeof(AdcDitherStateDepInfo)
            })
        {
            _adcDitherAuto = _externalObj as IBooleanParameter;
            _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The base Adjust runs first, and then the auto flag is enabled only if the active IF
            // database reports ADC dither for the current IF path.
            _adcDitherAuto.Enabled = _activeIfDb.IsFeatureAvailableForCurrentPath(ActiveIFDatabase.AvailableFeatures.AdcDither);
        }
    }

    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        private IBooleanParameter _adcDitherState;
        private ActiveIFDatabase _activeIfDb;

        /// <summary>
        /// The base receives the auto flag, info bandwidth, IF gain and input port, and follows
        /// their dep infos as superiors.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data) : base (
            data.SafeGet<IBooleanParameter>("WAV_AdcDither"),
            data,
            true,
            data.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto"),
            data.SafeGet<IFrequencyParameter>("WAV_InfoBw"),
            data.SafeGet<IEnumParameter>("WAV_IFGain"),
            IoUtils.InputPort,
            new Type[]
            {
                typeof(AdcDitherAutoDepInfo),
                typeof(InfoBWDepInfo),
                typeof(IFGainDepInfo),
                typeof(SignalInputPortDepInfo)
            })
        {
            _adcDitherState = _externalObj as IBooleanParameter;
            _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Uses the same availability rule as the auto flag, so the two are enabled and
            // disabled together.
            _adcDitherState.Enabled = _activeIfDb.IsFeatureAvailableForCurrentPath(ActiveIFDatabase.AvailableFeatures.AdcDither);
        }
    }
    #endregion AdcDither

    #region AnalogFilterBwcc
    /// <summary>
    /// Sets the analog filter enum from the "SPEC_AFiltOnOff" flag: false selects F36 and true
    /// selects F80.
    /// </summary>
    public class AnalogFilterBwccStateDepInfo : DataObjDepInfo
    {
        private readonly static Type[] m_superiors = new Type[] { typeof(AnalogFilterBwccAutoDepInfo) };
        private IBooleanParameter m_AnalogFilterBwccAuto;

        public AnalogFilterBwccStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("SPEC_AFilt"), data, m_superiors)
        {
            m_AnalogFilterBwccAuto = data.SafeGet<IBooleanParameter>("SPEC_AFiltOnOff");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The flag is forced false on first change, so the Adjust that follows selects F36.
            m_AnalogFilterBwccAuto.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The flag is the only input, and the enum's previous value is always overwritten.
            if (!m_AnalogFilterBwccAuto.Value)
            {
                _externalObj.Value = AnalogFilterBwcc.F36;
            }
            else
            {
                _externalObj.Value = AnalogFilterBwcc.F80;
            }
        }
    }

    public class AnalogFilterBwccAutoDepInfo : DataObjDepInfo
    {
        public AnalogFilterBwccAutoDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("SPEC_AFiltOnOff"), data)
        {
        }
    }
    #endregion


    #region AdcCorrection
    /// <summary>
    /// Forces "WAV_AdcCorrectionState" on at first change. Later Adjust calls use only the base
    /// behavior.
    /// </summary>
    public class AdcCorrectionStateDepInfo : DataObjDepInfo
    {
        public AdcCorrectionStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("WAV_AdcCorrectionState"), data)
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
            _externalObj.Value = true;
        }
    }
    #endregion

    #region TriggerInterpolateBwcc
    /// <summary>
    /// Forces "WAV_TriggerInterpolateBwcc" on at first change, the same way as the ADC correction
    /// flag.
    /// </summary>
    public class TriggerInterpolateBwccDepInfo : DataObjDepInfo
    {
        public TriggerInterpolateBwccDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("WAV_TriggerInterpolateBwcc"), data)
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
            _externalObj.Value = true;
        }

    }
    #endregion


    #region BSize
    /// <summary>
    /// Keeps "WAV_BSize" equal to "WAV_ActualAcqPoints". It is copied at first change and again on
    /// every Adjust, so the block size follows the acquisition point count.
    /// </summary>
    public class BSizeDepInfo : DataObjDepInfo
    {
        private readonly static Type[] m_superiors = new Type[] { typeof(UsedAcqPointsDepInfo) };
        private IIntParameter m_UsedAcqPoints;

        public BSizeDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("WAV_BSize"), data, m_superiors)
        {
            m_UsedAcqPoints = data.SafeGet<IIntParameter>("WAV_ActualAcqPoints");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            _externalObj.Value = m_UsedAcqPoints.Value;
        }

        public override void Adjust()
        {
            base.Adjust();
            _externalObj.Value = m_UsedAcqPoints.Value;
        }
    }
    #endregion BSize


    #region WAV_VideoDecimation

    /// <summary>
    /// A thin wrapper for the video decimation factor with no superiors or overrides.
    /// </summary>
    public class VideoDecimationDepInfo : DataObjDepInfo
    {
        public VideoDecimationDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("WAV_VideoDecimation"), data) { }
    }
    #endregion WAV_VideoDecimation

    #region WAV_VideoDecimationOnOff

    /// <summary>
    /// A thin wrapper for the video decimation on/off flag with no superiors or overrides.
    /// </summary>
    public class VideoDecimationOnOffDepInfo : DataObjDepInfo
    {
        public VideoDecimationOnOffDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("WAV_VideoDecimationOnOff"), data) { }
    }
    #endregion WAV_VideoDecimationOnOff

    /// <summary>
    /// Current Center Frequency Min Max DepInfo for Waveform
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic) { }
        /// <summary>
        /// Turns new clip limits into a min/max range and a default for "Center Frequency". The
        /// default depends on the input port and the RF port selection.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter centerFreqParm = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            IEnumParameter inputPortParm = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfPortParm = _dic.SafeGet<IEnumParameter>("RF Input Port");

            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable platformDatabase = systemDataService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // Fallback default, kept when no port-specific branch below replaces it.
            double centerFreqValue = 1e9;
            // Handles the enum's default input port together with the mmWave second RF input.
            if ((inputPortParm.Value).Equals(default(SignalInput)) && (rfPortParm.Value).Equals(RfInputPort.INPUT2MMWAVE))
            {
                bool isRfInput2mmWaveAvail = IoUtils.RFInput2mmWaveAvailable;
                bool isRfPreselAvail = (bool)platformDatabase["RF Preselector Avail"];
                // The preselector default comes first. The mmWave default is used only without a
                // preselector. If neither is available, the default stays 1e9.
                if (isRfPreselAvail)
                {
                    // Use CF default for Preselector enabled path
                    centerFreqValue = (double)platformDatabase["RFPreselPort2CFDef"];
                }
                else if (isRfInput2mmWaveAvail && !isRfPreselAvail)
                {
                    // Use CF default for Preselector disabled path
                    centerFreqValue = (double)platformDatabase["RF2InputmmWaveCFDefault"];
                }
                if (centerFreqParm.Value > clipMax)
                {
                    // The current value is halved from the untrimmed clipMax. For example, a
                    // clipMax of 50e9 sets the value to 25e9 when the current value is higher.
                    centerFreqParm.Value = clipMax / 2;
                }
            }

            if ((inputPortParm.Value).Equals(SignalInput.EXMIXER))
            {
                // For EXM(R), the EXM CF channel can be 3-125 GHz which synthesized CF of 0-122GHz in device.
                // 1. Calculate Default CF of Snthesized Exm CF channel
                double EXMCfHwMin = (double)activeDB["ExmCfHwMin"];
                double EXMCfHwMax = (double)activeDB["ExmCfHwMax"];
                // The external-mixer default is the midpoint of the hardware limits. For example,
                // limits of 10 and 20 give 15.
                centerFreqValue = (EXMCfHwMin + EXMCfHwMax) / 2;
            }

            double rfMin, rfMax;
            // RF platform limits are read for every port, because the RF sub-parameter may need
            // its range repaired below.
            rfMin = InputFreqSetParameter.LookupPlatformMinFrequency(SignalInput.RF, platformDatabase);
            rfMax = InputFreqSetParameter.LookupPlatformMaxFrequency(SignalInput.RF, platformDatabase);

            // Have to set the min,max for RF every time as the part number o30 (Maxpwr) measurement is ignored because of reg.txt entry ("HIDE_MEAS, spectrogram")
            // if we allow spectrogram and user modifies CF, then the value is not retained for RF irrespictive of "Most Recently set Option" key.
            // Ideally if user allows spectrogram, then RF -> 3-125 and user modifies the CF to say 26GHz, then the next time
            // swithching on RF CF should be 26GHz

            var frequencyParmRf = centerFreqParm.GetFreqParm(SignalInput.RF);
            if (frequencyParmRf != null)
            {
                // The RF range is reset only when the RF sub-parameter rejects its own current max
                // or min. It is then set 5 inside the platform limits.
                if (!((frequencyParmRf as Keysight.SA.Data.IParameter<double>).IsValid(frequencyParmRf.MaxValue)) ||
                   !((frequencyParmRf as Keysight.SA.Data.IParameter<double>).IsValid(frequencyParmRf.MinValue)))
                {
                    FreqAdjUtilities.SafeSetMinMaxValue(frequencyParmRf, rfMin + 5, rfMax - 5);
                }
            }

            if ((inputPortParm.Value).Equals(SignalInput.RF))
            {
                // For the RF port, the given clip limits are replaced by the platform RF limits
                // and the default becomes 0.
                clipMin = rfMin;
                clipMax = rfMax;
                centerFreqValue = 0;
            }

            // The trim moves each end 5 inward. For example, limits of 10 and 50e9 become 15 and
            // 50e9 - 5.
            clipMax = clipMax - 5;//Give CenterFrequency to exactly tune to max value
            clipMin = clipMin + 5;//Give CenterFrequency to exactly tune to min value
            // The parameter is refreshed before the trimmed range is applied, and the default is
            // set last. Value is not written here, unlike the EXM handler.
            centerFreqParm.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(centerFreqParm, clipMin, clipMax);
            centerFreqParm.DefaultValue = centerFreqValue;
        }
    }

    /// <summary>
    /// EXM CF Min Max DepInfo for Waveform
    /// </summary>
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic) : base(dic) { }
        /// <summary>
        /// Applies the range and default to the external-mixer sub-parameter of "Center Frequency",
        /// not to the parameter as a whole.
        /// </summary>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter centerFreqParm = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // For EXM(R), the EXM CF channel can be 3-125 GHz which synthesized CF of 0-122GHz in device.
            // 1. Calculate Default CF of Snthesized Exm CF channel
            double EXMCfHwMin = (double)activeDB["ExmCfHwMin"];
            double EXMCfHwMax = (double)activeDB["ExmCfHwMax"];
            // The default is the midpoint of the hardware min and max read from the active
            // database, the same formula the current-CF handler uses for the external mixer.
            double centerFreqValue = (EXMCfHwMin + EXMCfHwMax) / 2;

            // The same 5-inward trim on each end as in the current-CF handler.
            clipMax = clipMax - 5;//Give CenterFrequency to exactly tune to max value
            clipMin = clipMin + 5;//Give CenterFrequency to exactly tune to min value

            centerFreqParm.Refresh();
            // The sub-parameter for SignalInput.EXMIXER is fetched after Refresh and cast so its
            // frequency range can be set.
            IFrequencyParameter exmYigFreqParm = (IFrequencyParameter)centerFreqParm.GetParameter(SignalInput.EXMIXER);
            FreqAdjUtilities.SafeSetMinMaxValue(exmYigFreqParm, clipMin, clipMax);

            exmYigFreqParm.DefaultValue = centerFreqValue;
            // Dependency Adjust will update Center frequency value as well as widget value,
            // therefore reset the value to its default when requested
            if (isNeedToUpdateCfValue)
            {
                // Only when asked to update is the value moved to the new default. Otherwise the
                // existing value is kept within the new range.
                exmYigFreqParm.Value = exmYigFreqParm.DefaultValue;
            }
        }
    }
}
