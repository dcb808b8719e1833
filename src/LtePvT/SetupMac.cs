/*
 * Copies the PvT measurement's data-dictionary settings into a PvTTddLte MAC measurement whenever
 * SetMacOnSetup runs. The constructor binds the parameter references once and keeps at most one of
 * the three ranging operations. SetMacOnSetup first runs the ranging that the front-end gain mode
 * selects, before taking the data lock. Under DataObject.SyncRoot it then copies averaging, sweep,
 * IF, trigger, data-source, attenuation, LTE timing and noise-correction settings. The LTE step
 * builds a 20-entry slot table (start time, width and downlink flag per slot) and hands those
 * arrays to the MAC measurement. Derived classes can change center frequency, information
 * bandwidth, frame parameters, extra bindings and off-power bandwidth through the virtual members.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.MiscEnums;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.TddLteUtilities;
using BriroDor.Measurements.MeasurementOperation;

namespace BriroDor.Measurements.LtePvT
{
    public abstract class SetupMac
    {
        LtePvTMeasurement m_ltePvTMeasurement;

        /// <summary>
        /// PvT TDD LTE MAC measurement
        /// </summary>
        protected PvTTddLte m_macMeas;
        /// <summary>
        /// Optional sync engine. When it is present, SetupDiagAcqParams mirrors the data-source
        /// settings into its Variables so that it reads from the same source as the MAC
        /// measurement.
        /// </summary>
        IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// Kept only when neither front-end gain ranging nor power ranging was chosen in the
        /// constructor and auto ranging is equipped. Otherwise it stays null and DoAutoAttenuation
        /// returns at once.
        /// </summary>
        AutoAttenuator m_autoAttenMop = null;
        /// <summary>
        /// data items
        /// </summary>
        protected IDataDictionary m_data;
        /// <summary>
        /// application data
        /// </summary>
        IDataDictionary m_appData;
        /// <summary>
        /// measurement mode
        /// </summary>
        protected MeasMode m_MeasMode;

        IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// information bw.
        /// </summary>
        protected IFrequencyParameter m_infoBw;
        IEnumParameter m_radioStandard;
        IBooleanParameter m_averageState;
        IIntParameter m_averageNumber;
        IIntParameter m_averageCounter;
        IExpRepeatParameter m_averageMode;
        /// <summary>
        /// Comes from the constructor's autoAttenEquipped flag. It gates the auto-attenuator choice
        /// and is passed to AttenParamFactory. It also decides whether SetMacTriggerParams passes
        /// the cached peak power.
        /// </summary>
        bool m_isAutoRangingEnabled;
        IRelativeAmplitudeParameter m_elecAtten;
        IRelativeAmplitudeParameter m_mechAtten;
        IDoubleParameter m_autoCalcElecAtten;
        IDoubleParameter m_autoCalcMechAtten;
        IBooleanParameter m_elecAttenAvailable;
        IBooleanParameter m_elecAttenOnOff;
        IBooleanParameter m_elecAttenBypass;

        IRelativeAmplitudeParameter m_feGain;
        IEnumParameter m_feGainMode;
        AutoFeGain m_autoFeGainMop;
        /// <summary>
        /// Result of the last AutoFeGain run. It is kept so that its gain, preamp state and peak
        /// power can be written back to the dictionary.
        /// </summary>
        AutoFeGain.AutoRangeResults m_autoRangeResults;
        IBooleanParameter m_mpAdapterPreamp;

        protected AutoPowerRanging m_autoPowerRangingMop;
        /// <summary>
        /// Result of the last DoPowerRanging run. AutoPowerRanging reads its PeakPower when no new
        /// ranging is needed, so the value carries over between setups.
        /// </summary>
        protected AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;

        protected IRelativeAmplitudeParameter m_mixerLevelOffset;
        IRelativeAmplitudeParameter m_totalAttenuation;
        IBooleanParameter m_enforceAutoAtten;
        IRelativeAmplitudeParameter m_peakToMeanRatio;
        IEnumParameter m_preAdjustAtten;
        IEnumParameter m_optAttenMinClip;
        protected IBooleanParameter m_internalPreampOnOff;
        IRelativeAmplitudeParameter m_extGainPreamp;
        IRelativeAmplitudeParameter m_extGainMS;
        IRelativeAmplitudeParameter m_extGainBTS;
        IEnumParameter m_extGainValueSelection;
        /// <summary>
        /// Holds the peak power from the most recent auto-attenuation, power ranging or front-end
        /// gain ranging. SetMacTriggerParams hands it to the trigger setup.
        /// </summary>
        IAmplitudeParameter m_peakPowerHolder;

        IIntParameter m_pointsInResultTrace;

        /// <summary>
        /// Slot index read from AnalysisSlot. It is both the MAC start slot and the slot whose
        /// start times before it are moved one frame later.
        /// </summary>
        int m_analysisSlot;
        IIntParameter m_SlotNum;
        /// <summary>
        /// Per-slot start times in seconds, indexed by 0.5 ms slot within a 10 ms frame.
        /// CalculateSlotStartAndWidth fills it, SetupLteParameters shifts it, and then the same
        /// array object is handed to the MAC measurement.
        /// </summary>
        double[] m_tddSlotStartArray = new double[m_slotsPerFrame];
        double[] m_tddSlotWidthArray = new double[m_slotsPerFrame];
        bool[] m_tddSlotForDlArray = new bool[m_slotsPerFrame];
        /// <summary>
        /// Frame model indexed by cyclic-prefix mode. It supplies symbol width, DwPTS/GP/UpPTS
        /// durations, PRACH lengths and the type of each subframe. ConfigFrameType2 must run on it
        /// before the TDD subframe queries are meaningful.
        /// </summary>
        LTEFrameTypeExpert m_lteFrameExpert;
        /// <summary>
        /// PRACH burst length in seconds, set by the preamble switch in CalculateSlotStartAndWidth.
        /// In NB-IoT PRACH mode it is multiplied by 4 before it is split into slots.
        /// </summary>
        double m_burstWidthForPRACH;
        /// <summary>
        /// Twenty 0.5 ms slots make up one 10 ms frame. The const is usable in the array field
        /// initializers above.
        /// </summary>
        const int m_slotsPerFrame = 20;

        /// <summary>
        /// Width of one OFDM symbol in seconds for the current CP length. It sizes SRS windows and
        /// one special-PRACH gap.
        /// </summary>
        double m_symbolWidth;

        IRelativeAmplitudeParameter m_upStartLevel;
        IRelativeAmplitudeParameter m_upEndLevel;
        IRelativeAmplitudeParameter m_downStartLevel;
        IRelativeAmplitudeParameter m_downEndLevel;
        ITimeParameter m_rampTimeLength;

        protected IBooleanParameter m_autoTimingAdjust;
        protected ITimeParameter m_btsTransientPeriod;

        protected IEnumParameter m_linkType;
        IEnumParameter m_nbiotSubcarrierSpacing;

        /// <summary>
        /// report the actual center frequency, which derived classes may override
        /// </summary>
        protected virtual double ActualCenterFrequency => m_centerFrequency.Value;

        /// <summary>
        /// report the actual information bandwidth, which derived classes may override
        /// </summary>
        protected virtual double ActualInfoBW => m_infoBw.Value;

        /// <summary>
        /// UL/DL allocation parameter
        /// </summary>
        protected virtual IEnumParameter UlDlAllocation
        {
            get
            {
                return m_data.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation");
            }
        }

        /// <summary>
        /// DwPTS/GP/UpPTS length configuration parameter
        /// </summary>
        protected virtual IEnumParameter DwGpUpLengthConfig
        {
            get
            {
                return m_data.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas">theMeas</param>
        /// <param name="macMeas">macMeas</param>
        /// <param name="autoAttenEquipped">autoAttenEquipped</param>
        /// <param name="autoAttenEngine">autoAttenEngine</param>
        /// <param name="autoAttenMop">autoAttenMop</param>
        /// <param name="data">data</param>
        /// <param name="parentApp">parentApp</param>
        /// <param name="autoFeGainMop">autoFeGainMop</param>
        /// <param name="autoPowerRangingMop">autoPowerRangingMop</param>
        public SetupMac(IMeasurement theMeas, PvTTddLte macMeas, bool autoAttenEquipped, IMacSyncEngine autoAttenEngine, AutoAttenuator autoAttenMop, IDataDictionary data, IApplication parentApp, AutoFeGain autoFeGainMop, AutoPowerRanging autoPowerRangingMop)
        {
            // The cast throws if the measurement is not an LtePvTMeasurement.
            // SetupSweepControlPara depends on its ContinuousMode.
            m_ltePvTMeasurement = (LtePvTMeasurement)theMeas;
            m_macMeas = macMeas;
            m_isAutoRangingEnabled = autoAttenEquipped;
            m_commonIQAcq = autoAttenEngine;
            // Only one ranging operation is kept, in priority order. Front-end gain is chosen when
            // the hardware supports it, then power ranging if one was supplied, then the
            // auto-attenuator if auto ranging is equipped. The unused ones stay null.
            if (IoUtils.AutoFeGainAvailable())
            {
                m_autoFeGainMop = autoFeGainMop;
            }
            else if (autoPowerRangingMop != null)
            {
                m_autoPowerRangingMop = autoPowerRangingMop;
            }
            else if (m_isAutoRangingEnabled)
            {
                m_autoAttenMop = autoAttenMop;
            }
            m_data = data;

            // Without a parent application m_appData stays null, and BindModeSpecificData reads
            // from it next.
            if (parentApp != null)
            {
                m_appData = parentApp.DataDictionary;
            }

            // The order of these calls matters. BindData binds the measurement dictionary and
            // calls the virtual BindSpecificData. BindModeSpecificData then replaces
            // m_peakToMeanRatio with the application-level parameter. A derived override runs
            // here, before the derived constructor body has run.
            BindData();
            BindModeSpecificData();
            // The frame expert is created after binding, so BindSpecificData overrides cannot use
            // it.
            m_lteFrameExpert = new LTEFrameTypeExpert();

        }

        /// <summary>
        /// Resolves every parameter reference once by name. Later setup methods read current values
        /// through these references instead of looking them up again.
        /// </summary>
        private void BindData()
        {
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_infoBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");

            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_averageMode = m_data.SafeGet<IExpRepeatParameter>("Average Mode");

            m_mechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_elecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_elecAttenAvailable = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_elecAttenOnOff = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_elecAttenBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_totalAttenuation = m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

            m_feGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_feGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_mpAdapterPreamp = m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            m_mixerLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            m_peakToMeanRatio = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_internalPreampOnOff = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_peakPowerHolder = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPwrInLastAcqOrAutoAtten");
            m_preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            m_SlotNum = m_data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");
            m_pointsInResultTrace = m_data.SafeGet<IIntParameter>("PvT_PointsInResultTrace");

            m_rampTimeLength = m_data.SafeGet<ITimeParameter>("PvT_RampTimeLength");

            GetReferenceOfExtGains();

            // These two use the indexer with 'as' instead of SafeGet, so the fields are null when
            // the entry is not an IEnumParameter.
            m_linkType = m_data["DemodLTELinkType"] as IEnumParameter;
            m_nbiotSubcarrierSpacing = m_data["NbIotSubCarrierSpacing"] as IEnumParameter;

            BindSpecificData(m_data);
        }

        /// <summary>
        /// Bind data specific to a derived setup
        /// </summary>
        /// <param name="data">IDataDictionary m_data</param>
        protected virtual void BindSpecificData(IDataDictionary m_data)
        { }

        /// <summary>
        /// Reads from the application dictionary. The peak-to-mean ratio bound here overwrites the
        /// measurement-level one bound in BindData.
        /// </summary>
        private void BindModeSpecificData()
        {
            m_optAttenMinClip = m_appData.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_peakToMeanRatio = m_appData.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
        }

        /// <summary>
        /// setup mac on setup
        /// </summary>
        public void SetMacOnSetup()
        {
            // Gain mode Off uses the attenuator path. Manual skips ranging entirely. Any other
            // mode runs power ranging and front-end gain ranging, each only when the hardware
            // offers it. All of this happens before the lock below, so the ranged values are
            // already in the dictionary when the setup steps copy them.
            if ((ManualAutoOff)m_feGainMode.Value == ManualAutoOff.Off)
            {
                AutoAtten();
            }
            else if ((ManualAutoOff)m_feGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }

                if (IoUtils.AutoFeGainAvailable())
                {
                    AutoFeGain();
                }
            }
            // The setup steps run under one lock so that they see a consistent set of parameter
            // values. SetupLteParameters must assign m_radioStandard before its slot calculation,
            // which is why the radio standard is not read elsewhere first.
            lock (DataObject.SyncRoot)
            {
                SetupAveragePara();
                SetupSweepControlPara();
                SetupOtherParameters();
                SetupIFBwParameters();
                SetMacTriggerParams();
                SetupDiagAcqParams();
                SetupAttenParameters();
                SetupLteParameters();
                SetupLTENCParameters();

            }



        }

        /// <summary>
        /// Exponential maps to exponential averaging and Repeat to trace averaging. Any other mode
        /// leaves the MAC's previous AverageMode unchanged.
        /// </summary>
        private void SetupAveragePara()
        {
            m_macMeas.AverageState = m_averageState.Value;
            m_macMeas.AverageNumber = m_averageNumber.Value;
            // For Average Mode = expRepeat.Exponential;
            if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exponential)
            {
                m_macMeas.AverageMode = PvTTddLte.AverageModeSelection.Exponential;
            }
            // For Average Mode = expRepeat.Repeat
            if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeat)           
            {
                m_macMeas.AverageMode = PvTTddLte.AverageModeSelection.TraceAverage;
            }
        }

        private void SetupSweepControlPara()
        {
            m_macMeas.ContinuousMode = m_ltePvTMeasurement.ContinuousMode.Value;

            // Only the FLEX product family runs PvT as a fixed single pass.
            if (LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.FLEX)
            {
                m_macMeas.IsFixedOnePassPvT = true;
            }
            else
            {
                m_macMeas.IsFixedOnePassPvT = false;
            }
        }

        private void SetupOtherParameters()
        {
            // The MAC flag tracks whether the arbitrary sample rate path is active for this
            // dictionary.
            if (IFPathStateHelpers.IsArbitrarySampleRateActive(m_data))
            {
                m_macMeas.IsFeldSparActive = true;
            }
            else
            {
                m_macMeas.IsFeldSparActive = false;
            }

            m_macMeas.CenterFrequency = ActualCenterFrequency;
            // Uses the parameter's default value, not its current value, so the trace length does
            // not follow user edits.
            m_macMeas.PointsInResultTrace = m_pointsInResultTrace.DefaultValue;

            IBooleanParameter ifGainHighParam = m_data.SafeGet<IBooleanParameter>("IFGain");
            // IF gain high maps to 10 and low to 0.
            if (ifGainHighParam.Value)
            {
                m_macMeas.IFGain = 10;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }
            var preselOffs = m_data.SafeGet<IFrequencyParameter>("Preselector Adjust");
            m_macMeas.PreSelectorOffset = preselOffs.Value;
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            // ADC dither
            var ditherOnOff = m_data.SafeGet<IBooleanParameter>("PVT_AdcDither");
            m_macMeas.ADCDither = ditherOnOff.Value ? AdcDither.On : AdcDither.Off;
        }

        /// <summary>
        /// ArbitrarySampleRate is only ever set to true here. If the feature is unavailable, the
        /// previous value is kept.
        /// </summary>
        private void SetupIFBwParameters()
        {
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                m_macMeas.ArbitrarySampleRate = true;
            }
            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, true);

            m_macMeas.IFBW = ActualInfoBW;
            m_macMeas.FilterShape = RBWType.Gauss;
            // The selection of the flatness parameter is converted to the OnOff enum used for
            // time-domain corrections.
            m_macMeas.TimeCorrections = m_data.SafeGet<IEnumParameter>("PVT_IFFlatnessOnOff").GetSelection<OnOff>();

            // Support of pre-ADC filter bandwidth
            m_macMeas.PreFilterBW = m_data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw").Value;

        }
        private void SetMacTriggerParams()
        {
            // The cached peak power is meaningful only when attenuator or front-end gain ranging
            // can fill it. Otherwise a fixed -999 is passed instead.
            if (m_isAutoRangingEnabled || m_autoFeGainMop != null)
            {
                Misc.TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
            }
            else
            {
                Misc.TriggerUtils.SetMacParameters(m_macMeas, m_data, -999);
            }
        }

        /// <summary>
        /// Copies location type, location and simulation type to the MAC measurement and, when the
        /// sync engine exists, to its variables as well. This keeps both reading the same data
        /// source.
        /// </summary>
        private void SetupDiagAcqParams()
        {
            m_macMeas.DataSourceLocationType = ((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).GetSelection<LocationType>();
            m_macMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            m_macMeas.DataSourceSimulationType = m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).GetSelection<SimulationType>();

            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).GetSelection<LocationType>();
                m_commonIQAcq.Variables["DataSourceLocation"].Value = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).GetSelection<SimulationType>();

            }
        }

        /// <summary>
        /// AttenParamFactory decides from the platform table, electrical-attenuator availability
        /// and state, the enforce flag, the pre-adjust method, the preamp and auto-ranging
        /// equipment whether attenuation must be re-ranged now.
        /// </summary>
        private void AutoAtten()
        {
            // Should we do autoattenuation
            bool doAutoAtten = AttenParamFactory.AutoAttenRequired(m_data["PlatformDatabase"] as Hashtable,
                                                    m_elecAttenAvailable.GetValue<bool>(),
                                                    m_elecAttenOnOff.GetValue<bool>(),
                                                    m_enforceAutoAtten.GetValue<bool>(),
                                                    (PreAdjustAttenMethod)m_preAdjustAtten.Value,
                                                    m_internalPreampOnOff.GetValue<bool>(),
                                                    m_isAutoRangingEnabled);
            // The combination type chooses which attenuators the search may change. The enforce
            // flag is cleared after the decision, so a forced ranging happens only once.
            if (doAutoAtten)
            {
                AttenCombinationType cType = AttenParamFactory.GetAttenCombinationType(
                                                                m_elecAttenAvailable.GetValue<bool>(),
                                                                m_elecAttenOnOff.GetValue<bool>(),
                                                                m_enforceAutoAtten.GetValue<bool>(),
                                                                (PreAdjustAttenMethod)m_preAdjustAtten.Value);
                m_enforceAutoAtten.Value = false;

                DoAutoAttenuation(cType);
            }
        }
        private void DoAutoAttenuation(AttenCombinationType attCombType)
        {
            // Returns without ranging when no auto-attenuator was kept or no peak-to-mean
            // parameter is bound. The AutoCalc values and the cached peak then stay as they were.
            if (m_autoAttenMop == null || m_peakToMeanRatio == null)
            {
                return;
            }

            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            m_autoAttenMop.CentFreq = ActualCenterFrequency;
            m_autoAttenMop.IfBw = 25000000;// A fixed wideband filter 25MHz should be used regardless the demod signal BW.
            m_autoAttenMop.IqAcqTime = 0.01;
            m_autoAttenMop.MAttenInitValue = m_mechAtten.Value;
            m_autoAttenMop.IfGainHigh = (m_data.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
            m_autoAttenMop.InfoBw = m_infoBw.Value;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            // The peak-to-mean ratio comes from the application-level parameter, and external gain
            // is passed as an amplitude adjustment so that ranging sees the level at the analyzer
            // input.
            m_autoAttenMop.PeakToMeanRatio = m_peakToMeanRatio.Value;
            m_autoAttenMop.AmplitudeAdjustment = GetExtGainValue();
            // Operate acquires 10 ms of IQ data through a 25 MHz filter and returns electrical
            // attenuation, mechanical attenuation and peak power. These are stored in the AutoCalc
            // parameters and in the peak holder used for triggering.
            AutoAttenuator.AttenAndMaxPowerValueResult result = m_autoAttenMop.Operate();
            m_autoCalcElecAtten.Value = result.EAttenValue;
            m_autoCalcMechAtten.Value = result.MAttenValue;
            m_peakPowerHolder.Value = result.PeakPower;
            
        }

        /// <summary>
        /// AutoFeGain for MXA-X
        /// </summary>  
        protected void AutoFeGain()
        {
            // Returns early when the constructor did not keep a front-end gain operation. A debug
            // assert reports this.
            if (m_autoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", (m_autoFeGainMop != null));
                return;
            }

            // Only the reads of shared dictionary values are locked. Operate runs outside the
            // lock.
            lock (DataObject.SyncRoot)
            {
                m_autoFeGainMop.CentFreq = m_centerFrequency.Value;
                m_autoFeGainMop.IfBw = 25000000;// A fixed wideband filter 25MHz should be used regardless the demod signal BW.
                m_autoFeGainMop.IfGainHigh = (m_data.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
                m_autoFeGainMop.InfoBw = m_infoBw.Value;
                m_autoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }

            m_autoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_autoFeGainMop.IqAcqTime = 0.01;
            // The ranged front-end gain and multiport adapter preamp state are written back to the
            // dictionary. SetupAttenParameters later copies m_feGain into the MAC measurement.
            m_autoRangeResults = m_autoFeGainMop.Operate();
            var ret = m_autoRangeResults.RangeSuccess;
            m_feGain.Value = m_autoRangeResults.FeGain;
            m_mpAdapterPreamp.Value = m_autoRangeResults.MpaPreAmpState;

            //Cache the value of PeakPower in case we re-use the generated ACP trace without acquiring new data.
            //Then a non-zero PeakPower value is needed to pass into Mop for non-autorange modes
            m_peakPowerHolder.Value = m_autoRangeResults.PeakPower;
        }

        /// <summary>
        /// AutoPowerRanging for MXA-S
        /// </summary>
        private void AutoPowerRanging()
        {
            // Reads the enforce and pre-adjust parameters afresh rather than through the bound
            // fields.
            var enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            // Should we do autoattenuation
            bool doAutoAtten = AttenParamFactory.AutoPowerRangingRequired(m_data.SafeGet<Hashtable>("PlatformDatabase"),
                                                    enforceAutoAtten.Value,
                                                    (PreAdjustAttenMethod)preAdjustAtten.Value,
                                                    true);  

            // When ranging is needed, it runs and then clears the enforce flag so that the forced
            // ranging does not repeat. Otherwise the peak from the previous ranging result is
            // reused.
            if (doAutoAtten)
            {
                this.DoPowerRanging();
                enforceAutoAtten.Value = false;
            }
            else
            {
                //Cache the value of PeakPower in case we re-use the generated ACP trace without acquiring new data.
                //Then a non-zero PeakPower value is needed to pass into Mop for non-autorange modes
                m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
        }

        /// <summary>
        /// Actually do automatic power ranging when con or exe timing mode.
        /// </summary>
        private void DoPowerRanging()
        {
            // Returns early when no power-ranging operation was kept in the constructor.
            if (m_autoPowerRangingMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", (m_autoPowerRangingMop != null));
                return;
            }
            // General setup takes measurement mode, center frequency and information bandwidth.
            // The starting peak power is the user's RangeInDbm value.
            lock (DataObject.SyncRoot)
            {
                m_autoPowerRangingMop.GeneralSetup(m_MeasMode, ActualCenterFrequency, false, m_infoBw.Value);
                m_autoPowerRangingMop.IfTypeAuto = IFAutomationType.Auto;
                m_autoPowerRangingMop.PeakPower = DDUtil.ExtractDoubleVal(m_data, "RangeInDbm");
            }

            //LteAdvEntireCarrierInfo at CaCommonDataCreator.CreateCaCommonData cannot garantee m_centerFrequency get updated before the method calling precedes  
            m_autoPowerRangingMop.CentFreq = LteAdvEntireCarrierInfo.ChpCenterFrequency;
            // The result is stored for the next AutoPowerRanging call that skips ranging. Its peak
            // power goes both to the trigger peak holder and to AutoCalcRFInputPowerRange.
            m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();
            AutoPowerRanging.AutoRangeResults results = m_autoPowerRangingResults;
            
            //Cache the value of PeakPower in case we re-use the generated ACP trace without acquiring new data.
            //Then a non-zero PeakPower value is needed to pass into Mop for non-autorange modes
            m_peakPowerHolder.Value = results.PeakPower;
            //Show the actual value of RangeInDbm to compare it with the manual setting value
            IDoubleParameter rangeAutoCalcResPara = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            rangeAutoCalcResPara.Value = results.PeakPower;
        }


        /// <summary>
        /// Copies mechanical and electrical attenuation, bypass, front-end gain and gain mode as
        /// they stand after any ranging in SetMacOnSetup.
        /// </summary>
        private void SetupAttenParameters()
        {
            m_macMeas.MechAttenuation = m_mechAtten.Value;
            m_macMeas.ElecAttBypass = m_elecAttenBypass.GetValue<bool>();
            
            m_macMeas.ElecAttenuation = m_elecAtten.Value;
            m_macMeas.FeGain = m_feGain.Value;
            m_macMeas.FeGainMode = (ManualAutoOff)m_feGainMode.Value;
            
            IBooleanParameter preamp_onoff = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preamp_band = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            // External gains are applied to the hardware as external attenuation.
            m_macMeas.ExternalAtten = -GetExtGainValue();
        }

        /// <summary>
        /// get extern gain value
        /// </summary>
        /// <returns>ext gain value</returns>
        private double GetExtGainValue()
        {
            // Chooses the gain that matches the external-gain selection. State one uses the preamp
            // gain, state three uses the BTS gain, and any other state uses the MS gain. It
            // returns 0 when the selector or the chosen parameter is missing. SetupAttenParameters
            // negates the result, so a 10 dB external gain becomes -10 dB of external attenuation.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainStateOne)
                {
                    if (m_extGainPreamp == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_extGainPreamp.Value;
                    }
                }
                else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainStateThree)
                {
                    if (m_extGainBTS == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_extGainBTS.Value;
                    }
                }
                else
                {
                    if (m_extGainMS == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_extGainMS.Value;
                    }
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the slot timing table, adds the frame shift, chooses the slot count and ramp
        /// settings from the link type, NB-IoT and preamble format, and then builds the burst
        /// search space.
        /// </summary>
        private void SetupLteParameters()
        {
            m_analysisSlot = (int)m_data.SafeGet<IEnumParameter>("AnalysisSlot").Value;
            m_radioStandard = m_data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            // The slot times must be computed before the directions and before the frame shift
            // below. SetSlotsDirection relies on the frame expert configured inside this call.
            CalculateSlotStartAndWidth();
            SetSlotsDirection();

            // Slots before the start slot are shifted by one frame (10ms).
            if (m_analysisSlot != 0)
            {
                // Example: with analysis slot 4, slots 0 to 3 move from 0, 0.5, 1 and 1.5 ms to
                // 10, 10.5, 11 and 11.5 ms. Starting from slot 4 at 2 ms, the times then increase
                // steadily through slot 19 at 9.5 ms and on to slot 0.
                for (int index = 0; index < m_analysisSlot; index++)
                {
                    m_tddSlotStartArray[index] += 0.01;
                }
            }

            m_macMeas.StartSlot = m_analysisSlot;

            // NB-IoT set it
            m_macMeas.IsNbIot = m_radioStandard.GetSelection<LteBWType>() == LteBWType.NBIOT;
            // SRS is off unless the non-NB-IoT switch below selects SRS or DSRS.
            m_macMeas.SRSState = false;

            var prachFormat = m_data.SafeGet<IEnumParameter>("PredefPRACHFormat");
            m_macMeas.PrachAndSrsSelection = prachFormat.GetSelection<PvTTddLte.PrachPreambleFormat>();
            if (m_macMeas.IsNbIot)
            {
                // NB-IoT spacing is 15 kHz when S15K is selected and 3.75 kHz otherwise. The slot
                // counts below depend on it.
                m_macMeas.NbIotSubcarrierSpacing = m_nbiotSubcarrierSpacing.GetSelection<NBIoTSubCarrierSpacingMode>() == NBIoTSubCarrierSpacingMode.S15K ? PvTTddLte.NbIotSubcarrSpacing.Nbiot15kHz : PvTTddLte.NbIotSubcarrSpacing.Nbiot3_75kHz;

                // For NB-IoT, the slot count follows the preamble format. Format 0 uses 12 slots
                // at 15 kHz and 3 at 3.75 kHz. Format 1 uses 13 and 4. OFF and any other format
                // use the user's measure interval.
                switch (prachFormat.GetSelection<PRACHPreambleFormat>())
                {
                    case PRACHPreambleFormat.OFF:                           
                        m_macMeas.SlotNum = m_SlotNum.Value; // Trace averaging does not differentiate the reference and measured slots
                        break;

                    case PRACHPreambleFormat.P0:
                        if (m_macMeas.NbIotSubcarrierSpacing == PvTTddLte.NbIotSubcarrSpacing.Nbiot15kHz)
                        {
                            m_macMeas.SlotNum = 12;
                        }
                        else
                        {
                            m_macMeas.SlotNum = 3;
                        }
                        break;

                    case PRACHPreambleFormat.P1:
                        if (m_macMeas.NbIotSubcarrierSpacing == PvTTddLte.NbIotSubcarrSpacing.Nbiot15kHz)
                        {
                            m_macMeas.SlotNum = 13;
                        }
                        else
                        {
                            m_macMeas.SlotNum = 4;
                        }
                        break;

                    default:
                        m_macMeas.SlotNum = m_SlotNum.Value;
                        break;
                }
            }
            else
            {
                // For LTE, preamble formats 0 to 3 use 2 to 5 slots and format 4 uses 1. SRS and
                // DSRS use one slot and turn SRS on. OFF and any other format use the measure
                // interval.
                switch (prachFormat.GetSelection<PRACHPreambleFormat>())
                {
                    case PRACHPreambleFormat.OFF:                        
                        m_macMeas.SlotNum = m_SlotNum.Value; // Trace averaging does not differentiate the reference and measured slots
                        break;

                    case PRACHPreambleFormat.P0:
                        m_macMeas.SlotNum = 2;                        
                        break;

                    case PRACHPreambleFormat.P1:
                        m_macMeas.SlotNum = 3;                       
                        break;

                    case PRACHPreambleFormat.P2:
                        m_macMeas.SlotNum = 4;                       
                        break;

                    case PRACHPreambleFormat.P3:
                        m_macMeas.SlotNum = 5;                       
                        break;

                    case PRACHPreambleFormat.P4:
                        m_macMeas.SlotNum = 1;                        
                        break;

                    case PRACHPreambleFormat.SRS:
                    case PRACHPreambleFormat.DSRS:
                        m_macMeas.SlotNum = 1;
                        m_macMeas.SRSState = true;
                        break;

                    default:
                        m_macMeas.SlotNum = m_SlotNum.Value;
                        break;
                }
            }

            // The arrays are passed by reference, so they are the same objects this class rewrites
            // on the next setup.
            m_macMeas.ExpectSlotStartTime = m_tddSlotStartArray;
            m_macMeas.ExpectSlotWidthTime = m_tddSlotWidthArray;
            m_macMeas.ExpectSlotDirection = m_tddSlotForDlArray;
            m_macMeas.OneSymbolWidth = m_symbolWidth;
            m_macMeas.MaxRampDownTime = (m_data["PvT_MaxRampDownTime"] as IDoubleParameter).Value;
            m_macMeas.MaxRampUpTime = (m_data["PvT_MaxRampUpTime"] as IDoubleParameter).Value;

            // BTS maps to a base-station radio. Every other link type is treated as a mobile
            // station.
            if (m_linkType.GetSelection<LteLinkType>() == LteLinkType.BTS)
            {
                m_macMeas.LinkType = RadioDevice.BaseStationRadio;
            }
            else
            {
                m_macMeas.LinkType = RadioDevice.MobileStationRadio;
            }

            m_upStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpStartLevel");
            m_macMeas.UpStartLevel = m_upStartLevel.Value;
            m_upEndLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpEndLevel");
            m_macMeas.UpEndLevel = m_upEndLevel.Value;

            m_downStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownStartLevel");
            m_macMeas.DownStartLevel = m_downStartLevel.Value;
            m_downEndLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownEndLevel");
            m_macMeas.DownEndLevel = m_downEndLevel.Value;

            m_macMeas.RampTimeLength = m_rampTimeLength.Value;

            // normal mode
            if (!m_macMeas.IsNbIot)
            {
                // LTE uses a 0.1 ms display margin, 0.2 ms of extra capture after the burst and
                // 0.1 ms before it.
                m_macMeas.DisplayMarginTime = 0.0001;
                m_macMeas.ExtraTrailingCaptureTime = 0.0002; 
                m_macMeas.ExtraHeadingCaptureTime = 0.0001; 
            }
            // NB-IoT mode
            else
            {
                m_macMeas.DisplayMarginTime = 0.0001;
                // With an NB-IoT preamble, 1 ms of extra capture is used. Without one, the extra
                // capture scales with the slot count. For example, 4 slots at 3.75 kHz give 4 × 2
                // ms = 8 ms, and at 15 kHz give 4 × 0.5 ms = 2 ms.
                if (m_macMeas.PrachAndSrsSelection != PvTTddLte.PrachPreambleFormat.OFF)
                {
                    m_macMeas.ExtraTrailingCaptureTime = 0.001;
                }
                else
                {
                    m_macMeas.ExtraTrailingCaptureTime = m_macMeas.SlotNum * (m_macMeas.NbIotSubcarrierSpacing == PvTTddLte.NbIotSubcarrSpacing.Nbiot3_75kHz ? 0.002 : 0.0005);
                }                
                // NB-IoT captures the same extra time before the burst as after it.
                m_macMeas.ExtraHeadingCaptureTime = m_macMeas.ExtraTrailingCaptureTime;
            }


            m_macMeas.BTSOffPowerLimit = m_data.SafeGet<IDoubleParameter>("PvT_BTSOffPower").Value;
            m_macMeas.UEOffPowerLimit = m_data.SafeGet<IDoubleParameter>("PvT_UEOffPower").Value;
            // The search space is built only after slot times, directions, levels and capture
            // times are set, because it is derived from them.
            m_macMeas.ConstructBurstSearchSpace();
            m_macMeas.AllOffPowerState = false;
            SetupSpecificLTEParameters();
        }

        /// <summary>
        /// Setting up the specific LTE parameters for different PvT modes.
        /// </summary>
        protected virtual void SetupSpecificLTEParameters()
        {            
            // Maps the LTE channel bandwidth to the off-power measurement bandwidth. NB-IoT and
            // any other choice fall back to the 5 MHz value. Derived classes may replace this
            // mapping.
            switch (m_radioStandard.GetSelection<LteBWType>())
            {
                case LteBWType.BW_1_4M:
                    m_macMeas.OffPowerMeasurementBW = 1080000;
                    break;
                case LteBWType.BW_3M:
                    m_macMeas.OffPowerMeasurementBW = 2700000;
                    break;
                case LteBWType.BW_5M:
                    m_macMeas.OffPowerMeasurementBW = 4500000;
                    break;
                case LteBWType.BW_10M:
                    m_macMeas.OffPowerMeasurementBW = 9000000;
                    break;
                case LteBWType.BW_15M:
                    m_macMeas.OffPowerMeasurementBW = 13500000;
                    break;
                case LteBWType.BW_20M:
                    m_macMeas.OffPowerMeasurementBW = 18000000;
                    break;
                default:
                    m_macMeas.OffPowerMeasurementBW = 4500000;
                    break;
            }
        }

        /// <summary>
        /// The PvT noise correction takes priority. NFE is enabled only when that correction is off
        /// and NoiseCorrections is ON, so at most one of the two is active.
        /// </summary>
        private void SetupLTENCParameters()
        {
            m_macMeas.NoisePowAcqNeeded = m_data.SafeGet<IBooleanParameter>("PVTNoisePowerAcquisitionNeeded").Value;
            m_macMeas.PredictedDANLAcqNeeded = m_data.SafeGet<IBooleanParameter>("PVTPredictedDANLAcqNeeded").Value;

            var noiseCorrOnOff = m_data.SafeGet<IBooleanParameter>("PVTNoiseCorrection");
            var nfe = m_data.SafeGet<IOnOffParameter>("NoiseCorrections");
            if (noiseCorrOnOff.Value)
            {
                m_macMeas.NoiseCorrectionState = true;
                m_macMeas.NfeState = false;
            }
            else if (nfe.Value == OnOffValue.ON)
            {
                m_macMeas.NoiseCorrectionState = false;
                m_macMeas.NfeState = true;
            }
            else
            {
                m_macMeas.NoiseCorrectionState = false;
                m_macMeas.NfeState = false;
            }
        }


        /// <summary>
        /// Fills start and width for each slot in seconds. It starts with plain 0.5 ms slots, or
        /// NB-IoT slots, and then, for TDD, reshapes the special-subframe slots. It narrows the
        /// analysis slot for SRS and widens it to the PRACH length for standard LTE preambles.
        /// </summary>
        private void CalculateSlotStartAndWidth()
        {
            IEnumParameter ulDlAllocation, dwGpUpLengthConfig, prachFormat;

            IEnumParameter measDlsOrUlsOrSpecial;
            IIntParameter measInterval;
            IEnumParameter cpLength;
            double dwTime1, gpTime1, upTime1;
            // upTs1 keeps 1 unless TDD reads the UpPTS length in Ts. The special-subframe SRS
            // branch compares it with 3000.
            int upTs1 = 1;
            // Read the duplex mode directly from the data dictionary
            LteDuplexDivisionMode duplexMode = (LteDuplexDivisionMode)m_data.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value;
            measDlsOrUlsOrSpecial = m_data.SafeGet<IEnumParameter>("AnalysisSlot");
            measInterval = m_data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");
            cpLength = m_data.SafeGet<IEnumParameter>("PredefCpLengthMode");

            prachFormat = m_data.SafeGet<IEnumParameter>("PredefPRACHFormat");
            var isNbIot = m_radioStandard.GetSelection<LteBWType>() == LteBWType.NBIOT;
            var CurrentNbIotSubCarrierSpacing = m_nbiotSubcarrierSpacing.GetSelection<NBIoTSubCarrierSpacingMode>() == NBIoTSubCarrierSpacingMode.S15K ? PvTTddLte.NbIotSubcarrSpacing.Nbiot15kHz : PvTTddLte.NbIotSubcarrSpacing.Nbiot3_75kHz;

            bool isSpecialPrach = false;
            bool isStandardPrach = false;
            bool isSrs = false;
            int nrOfSrsSymbol = 1;

            // Formats 0 to 3 are standard PRACH and format 4 is the special-subframe PRACH. NB-IoT
            // takes formats 0 and 1 from the NPRACH table. SRS uses one symbol and DSRS uses two.
            // OFF leaves all flags false and keeps m_burstWidthForPRACH from before.
            switch (prachFormat.GetSelection<PRACHPreambleFormat>())
            {
                case PRACHPreambleFormat.P0:
                    isStandardPrach = true;
                    if (isNbIot)
                        this.m_burstWidthForPRACH = m_lteFrameExpert.NPrach[0].PrachLengthinSeconds;
                    else
                        this.m_burstWidthForPRACH = m_lteFrameExpert.PRACH[0].PrachLengthinSeconds;
                    break;

                case PRACHPreambleFormat.P1:
                    isStandardPrach = true;
                    if (isNbIot)
                        this.m_burstWidthForPRACH = m_lteFrameExpert.NPrach[1].PrachLengthinSeconds;
                    else
                        this.m_burstWidthForPRACH = m_lteFrameExpert.PRACH[1].PrachLengthinSeconds;
                    break;

                case PRACHPreambleFormat.P2:
                    isStandardPrach = true;
                    this.m_burstWidthForPRACH = m_lteFrameExpert.PRACH[2].PrachLengthinSeconds;
                    break;
                case PRACHPreambleFormat.P3:
                    isStandardPrach = true;
                    this.m_burstWidthForPRACH = m_lteFrameExpert.PRACH[3].PrachLengthinSeconds;
                    break;

                case PRACHPreambleFormat.P4:
                    isSpecialPrach = true;
                    this.m_burstWidthForPRACH = m_lteFrameExpert.PRACH[4].PrachLengthinSeconds;
                    break;

                case PRACHPreambleFormat.SRS:
                    isSrs = true;
                    break;

                case PRACHPreambleFormat.DSRS:
                    isSrs = true;
                    nrOfSrsSymbol = 2;
                    break;
            }

            if (duplexMode == LteDuplexDivisionMode.TDD)
            {
                // ul and dl subframe direction will be known after
                ulDlAllocation = this.UlDlAllocation;
                dwGpUpLengthConfig = this.DwGpUpLengthConfig;
                // Configures the TDD frame from the UL/DL allocation and DwPTS/GP/UpPTS
                // configuration. Every later subframe-type and special-field query reads this
                // configuration.
                m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].ConfigFrameType2((int)ulDlAllocation.Value, (int)dwGpUpLengthConfig.Value);
            }
            // The symbol width is taken from the frame table for the chosen CP length after any
            // TDD configuration.
            m_symbolWidth = m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()][0][0][1].IntervalSeconds;

            if (isNbIot)
            {
                if (CurrentNbIotSubCarrierSpacing == PvTTddLte.NbIotSubcarrSpacing.Nbiot15kHz)
                {
                    // NB-IoT at 15 kHz uses 16 slots of 0.5 ms. Slots 16 to 19 keep their earlier
                    // values.
                    for (int i = 0; i < 16; i++)
                    {
                        m_tddSlotStartArray[i] = i * 0.5e-3;
                        m_tddSlotWidthArray[i] = 0.5e-3;
                    }
                }
                else if (prachFormat.GetSelection<PRACHPreambleFormat>() == PRACHPreambleFormat.OFF)
                {
                    // NB-IoT at 3.75 kHz without PRACH uses 16 slots starting every 2 ms, each
                    // 1.925 ms wide.
                    for (int i = 0; i < 16; i++)
                    {
                        m_tddSlotStartArray[i] = i * 2e-3;
                        m_tddSlotWidthArray[i] = 1.925e-3;
                    }
                }
                else
                {
                    // Example: a 4 × burst of 5.6 ms gives ceil(5.6 / 2) = 3 slots. Slots 0 and 1
                    // start at 0 and 2 ms with 2 ms width, and slot 2 starts at 4 ms with the
                    // remaining 1.6 ms. More than 20 such slots would overrun the arrays.
                    this.m_burstWidthForPRACH = m_burstWidthForPRACH * 4;

                    int cycleNbIotSubframes = (int)Math.Ceiling(this.m_burstWidthForPRACH / 2e-3);
                    for (int i = 0; i < cycleNbIotSubframes - 1; i++)
                    {
                        this.m_tddSlotStartArray[i] = i * 2e-3;
                        this.m_tddSlotWidthArray[i] = 2e-3;
                    }
                    this.m_tddSlotStartArray[cycleNbIotSubframes - 1] = (cycleNbIotSubframes - 1) * 2e-3;
                    this.m_tddSlotWidthArray[cycleNbIotSubframes - 1] = this.m_burstWidthForPRACH - this.m_tddSlotStartArray[cycleNbIotSubframes - 1];
                }
            }
            else
            {
                //set start and width of each slot
                for (int i = 0; i < m_slotsPerFrame; i++)
                {
                    // LTE uses twenty 0.5 ms slots, so slot i starts at i × 0.5 ms.
                    m_tddSlotStartArray[i] = i * 0.5e-3;
                    m_tddSlotWidthArray[i] = 0.5e-3;
                }
            }

            // The analysis slot index selects the slot that the SRS and PRACH adjustments below
            // reshape.
            int slotIndex = (int)measDlsOrUlsOrSpecial.Value;

            if (duplexMode == LteDuplexDivisionMode.TDD)
            {
                // Durations of DwPTS, guard period and UpPTS come from the configured special
                // subframe, and the guard width also goes to the MAC measurement.
                this.m_macMeas.IsTDD = true;

                dwTime1 = m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].DwPTS1Info.IntervalSeconds;
                gpTime1 = m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].GP1Info.IntervalSeconds;
                m_macMeas.GuardPeriodWidth = gpTime1;
                //Ke3b00559: Spline interpolation of speBW is not applicable to TDD LTE. Spline interpolation should be turned off for all types of TDD LTE mode.
                this.m_macMeas.IsTDD = true;
                upTime1 = m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].UpPTS1Info.IntervalSeconds;
                upTs1 = m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].UpPTS1Info.IntervalTs;

                // Subframe 1 is a special subframe
                if (this.m_linkType.GetSelection<LteLinkType>() == LteLinkType.BTS)
                {
                    // In the BTS case, subframe 1 becomes DwPTS in slot 2, starting at 1.0 ms,
                    // followed by UpPTS in slot 3 after the guard. Example: DwPTS 0.6 ms and GP
                    // 0.2 ms put slot 3 at 1.8 ms.
                    this.m_tddSlotStartArray[2] = this.m_tddSlotStartArray[1] + 0.0005;
                    this.m_tddSlotWidthArray[2] = dwTime1;
                    this.m_tddSlotStartArray[3] = this.m_tddSlotStartArray[2] + gpTime1 + dwTime1;
                    this.m_tddSlotWidthArray[3] = upTime1;
                }
                else
                {
                    // In the UE case, UpPTS is placed so that it ends at 2 ms, the end of subframe
                    // 1, and slot 2 holds DwPTS from 1.0 ms.
                    this.m_tddSlotWidthArray[3] = upTime1;
                    this.m_tddSlotStartArray[3] = 0.002 - this.m_tddSlotWidthArray[3];

                    this.m_tddSlotStartArray[2] = this.m_tddSlotStartArray[1] + 0.0005;
                    this.m_tddSlotWidthArray[2] = dwTime1;

                    // A format 4 preamble replaces UpPTS. It has the PRACH length, starts its
                    // offset before 2 ms, and slot 2 shrinks to the 1 ms subframe minus the PRACH
                    // length and the guard.
                    if (isSpecialPrach)
                    {
                        this.m_tddSlotWidthArray[3] = m_lteFrameExpert.PRACH[4].PrachLengthinSeconds;
                        this.m_tddSlotStartArray[3] = 0.002 - m_lteFrameExpert.PRACH[4].OffsetinSeconds;

                        this.m_tddSlotStartArray[2] = this.m_tddSlotStartArray[1] + 0.0005;
                        this.m_tddSlotWidthArray[2] = 0.001 - this.m_tddSlotWidthArray[3] - gpTime1;
                    }
                }
                this.m_macMeas.IsSubframe6Special = false;
                // A special subframe 6 mirrors subframe 1 five ms later. Slot 12 starts at 6 ms
                // and slot 13 ends at 7 ms.
                if (m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].IsSubframeUlOrDl(6) == SubframeType.S)
                {
                    this.m_macMeas.IsSubframe6Special = true;
                    if (this.m_linkType.GetSelection<LteLinkType>() == LteLinkType.BTS)
                    {
                        // In the BTS case, slot 13 runs from after the guard to 7 ms instead of
                        // using the UpPTS length.
                        this.m_tddSlotStartArray[12] = this.m_tddSlotStartArray[11] + 0.0005;
                        this.m_tddSlotWidthArray[12] = dwTime1;
                        this.m_tddSlotStartArray[13] = this.m_tddSlotStartArray[12] + gpTime1 + dwTime1;
                        this.m_tddSlotWidthArray[13] = 0.007 - this.m_tddSlotStartArray[13];
                    }
                    else
                    {
                        // In the UE case, slot 13 is UpPTS ending at 7 ms, and slot 12 is the rest
                        // of the 1 ms subframe after UpPTS and the guard.
                        this.m_tddSlotWidthArray[13] = upTime1;
                        this.m_tddSlotStartArray[13] = 0.007 - this.m_tddSlotWidthArray[13];

                        this.m_tddSlotStartArray[12] = this.m_tddSlotStartArray[11] + 0.0005;
                        this.m_tddSlotWidthArray[12] = 0.001 - upTime1 - gpTime1;

                        // A format 4 preamble in subframe 6 sets slot 12 to the subframe minus the
                        // PRACH length and one symbol width.
                        if (isSpecialPrach)
                        {
                            this.m_tddSlotWidthArray[13] = m_lteFrameExpert.PRACH[4].PrachLengthinSeconds;
                            this.m_tddSlotStartArray[13] = 0.007 - m_lteFrameExpert.PRACH[4].OffsetinSeconds;

                            this.m_tddSlotStartArray[12] = this.m_tddSlotStartArray[11] + 0.0005;
                            this.m_tddSlotWidthArray[12] = 0.001 - this.m_tddSlotWidthArray[13] - m_symbolWidth;
                        }
                    }
                }

                // Sounding reference symbol (SRS)
                if (isSrs)
                {
                    // Two slots per subframe, so slot 7 falls in subframe 3. In an uplink
                    // subframe, the window moves to the last one or two symbols of the slot.
                    // Example: slot 7 at 3.5 ms with one symbol of width w starts at 4.0 ms − w.
                    int requestToSrs = slotIndex / 2;
                    if (m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].IsSubframeUlOrDl(requestToSrs) == SubframeType.U)
                    {
                        this.m_tddSlotStartArray[slotIndex] = this.m_tddSlotStartArray[slotIndex] + 0.0005 - this.m_symbolWidth * nrOfSrsSymbol;
                        this.m_tddSlotWidthArray[slotIndex] = this.m_symbolWidth * nrOfSrsSymbol;
                    }
                    else if (m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].IsSubframeUlOrDl(requestToSrs) == SubframeType.S)
                    {
                        // In a special subframe with UpPTS longer than 3000 Ts, a single SRS moves
                        // one symbol later and a double SRS keeps its start. Otherwise the slot
                        // keeps its start and is one symbol wide.
                        if (upTs1 > 3000)
                        {
                            // 0.5ms - 1 or 2 symbol width
                            this.m_tddSlotStartArray[slotIndex] = this.m_tddSlotStartArray[slotIndex] + (2 - nrOfSrsSymbol) * this.m_symbolWidth;
                            this.m_tddSlotWidthArray[slotIndex] = this.m_symbolWidth * nrOfSrsSymbol;
                        }
                        else
                        {
                            //UpPTS区域2个SRS符号已经利用上，所以无需改变配置
                            this.m_tddSlotStartArray[slotIndex] = this.m_tddSlotStartArray[slotIndex];
                            this.m_tddSlotWidthArray[slotIndex] = this.m_symbolWidth;
                        }
                    }
                }
            }

            else
            {
                this.m_macMeas.IsTDD = false;
                // In FDD, SRS is the last symbol of the analysis slot.
                if (isSrs)
                {
                    this.m_tddSlotStartArray[slotIndex] = this.m_tddSlotStartArray[slotIndex] + 0.0005 - this.m_symbolWidth;
                    this.m_tddSlotWidthArray[slotIndex] = this.m_symbolWidth;
                }
            }
            //plot changes to m_tddslotWidthArray based on PRACh.
            if ((isStandardPrach) && (!isNbIot))
            {
                // For standard LTE preambles, the analysis slot is widened to the whole PRACH
                // burst, which overrides any earlier width for that slot.
                this.m_tddSlotWidthArray[slotIndex] = this.m_burstWidthForPRACH;
            }
        }

        /// <summary>
        /// A missing external-gain parameter leaves its field null, and GetExtGainValue then uses 0
        /// for that choice.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            // external gain params
            m_extGainPreamp = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");

            m_extGainMS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");

            m_extGainBTS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");

            m_extGainValueSelection = m_data.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        /// <summary>
        /// Marks each slot as downlink (true) or not. FDD returns at once and leaves the array as
        /// it was.
        /// </summary>
        private void SetSlotsDirection()
        {  
            LteDuplexDivisionMode duplexMode = (LteDuplexDivisionMode)m_data.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value;
            if (duplexMode == LteDuplexDivisionMode.FDD)
            {                
                return;
            }

            var cpLength = m_data.SafeGet<IEnumParameter>("PredefCpLengthMode");
            // All slots start as downlink. Slots 3 to 5, which hold UpPTS of subframe 1 and all of
            // subframe 2, are then cleared.
            for (int i = 0; i < m_slotsPerFrame; i++)
            {
                m_tddSlotForDlArray[i] = true;

            }
            m_tddSlotForDlArray[3] = false;
            m_tddSlotForDlArray[4] = false;
            m_tddSlotForDlArray[5] = false;

            // Subframes 3 to 9 that are not downlink clear both of their slots. Subframes 5 and 6
            // are skipped, so slots 10 to 13 stay downlink unless the special-subframe case below
            // changes them.
            for (int i = 3; i <= 9; i++)
            {
                if (i != 5 && i != 6 && m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].IsSubframeUlOrDl(i) != SubframeType.D)
                {
                    m_tddSlotForDlArray[i * 2] = false;
                    m_tddSlotForDlArray[i * 2 + 1] = false;                    
                }
            }

            // A special subframe 6 keeps slot 12, the DwPTS part, as downlink and marks slot 13,
            // the UpPTS part, as uplink.
            if (m_lteFrameExpert[cpLength.GetSelection<PreCpLengthMode>()].IsSubframeUlOrDl(6) == SubframeType.S)
            {
                m_tddSlotForDlArray[12] = true;
                m_tddSlotForDlArray[13] = false;
            }
        }

        
    }
}
