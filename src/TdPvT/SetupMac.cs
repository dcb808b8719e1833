/*
 * Configures a TD-SCDMA power-versus-time MAC measurement object from a shared parameter
 * dictionary before each acquisition. The constructor keeps one ranging helper (auto front-end
 * gain, auto power ranging or auto attenuator) and caches dictionary parameter references.
 * SetMacOnSetup then runs whatever ranging the front-end gain mode calls for and passes the
 * resulting peak power to trigger setup. Next, while holding DataObject.SyncRoot, it copies
 * averaging, timing, IF, burst, diagnostic, attenuation and slot settings onto the MAC object. The
 * ranging steps write their results back into the dictionary (front-end gain, computed
 * attenuations, peak power), so the later attenuation copy picks them up.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.TdPvT
{
    public class SetupMac
    {
        /// <summary>
        /// PVT JIRA 2196 IQ BW need to be same as info BW or ADC sample rate
        /// </summary>
        public static bool KeyOfRRC = false;
        /// <summary>
        /// Explicit cast of the measurement given to the constructor; construction throws
        /// InvalidCastException if it is another measurement type.
        /// </summary>
        private readonly TdscdmaPvTMeasurement m_tdscdmaPvTMeasurement;
        private readonly PvTTdscdma m_macMeas;
        /// <summary>
        /// Optional IQ engine whose Variables get the same diagnostic source settings as the MAC
        /// object; SetupDiagAcqParams skips it when null.
        /// </summary>
        private readonly IMacSyncEngine m_commonIqAcq;
        /// <summary>
        /// Decides whether the auto attenuator may be kept, and is also passed to AutoAttenRequired
        /// as a gate.
        /// </summary>
        private readonly bool m_isAutoRangingEnabled;

        /// <summary>
        /// Set only when neither auto front-end gain nor auto power ranging was chosen and auto
        /// ranging is enabled; DoAutoAttenuation does nothing while it is null.
        /// </summary>
        private AutoAttenuator m_autoAttenMop;
        private IDataDictionary m_data;
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_infoBw;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IExpRepeatParameter m_averageMode;
        private IRelativeAmplitudeParameter m_PeakToMeanRatio;
        private IRelativeAmplitudeParameter m_elecAtten;
        private IRelativeAmplitudeParameter m_mechAtten;
        private IDoubleParameter m_autoCalcElecAtten;
        private IDoubleParameter m_autoCalcMechAtten;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private AutoFeGain m_AutoFeGainMop;
        /// <summary>
        /// Last auto front-end gain result; AutoPowerRanging reuses its PeakPower when it skips its
        /// own acquisition.
        /// </summary>
        private AutoFeGain.AutoRangeResults m_AutoRangeResults;
        /// <summary>
        /// True once AutoFeGain has run on this instance, which tells AutoPowerRanging that
        /// m_AutoRangeResults holds a real result.
        /// </summary>
        private bool m_autoFeGainHasRun;
        protected AutoPowerRanging m_AutoPowerRangingMop;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults1;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults2;
        protected IRelativeAmplitudeParameter m_MixerLevelOffset;
        private IBooleanParameter m_MPAdapterPreamp;
        private IBooleanParameter m_elecAttenAvailable;
        private IBooleanParameter m_elecAttenOnOff;
        private IBooleanParameter m_elecAttenBypass;
        private IBooleanParameter m_enforceAutoAtten;
        private IRelativeAmplitudeParameter m_peakToMeanRatio;
        private IEnumParameter m_preAdjustAtten;
        private IBooleanParameter m_internalPreampOnOff;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMs;
        private IRelativeAmplitudeParameter m_extGainBts;
        private IEnumParameter m_extGainValueSelection;
        /// <summary>
        /// Peak power shared by the ranging steps and trigger setup; -999 is written when no
        /// ranging acquisition supplies a value.
        /// </summary>
        private IAmplitudeParameter m_peakPowerHolder;
        private IIntParameter m_pointsInResultTrace;
        /// <summary>
        /// One 5 ms subframe. It is the ranging acquisition time, half the requested capture time
        /// and the shift added to slot start times.
        /// </summary>
        private const double SUBFRAME_LENGTH = 5e-3;
        /// <summary>
        /// Slot count that sizes the result trace and is passed to the MAC object as SlotNum.
        /// </summary>
        private IIntParameter m_slotNum;

        /// <summary>
        /// The ranging helpers are kept in priority order: front-end gain when the hardware reports
        /// it available, else power ranging when one was supplied, else the attenuator when auto
        /// ranging is enabled. Helpers that are not kept stay null, and later steps branch on which
        /// one is set.
        /// </summary>
        public SetupMac(IMeasurement theMeas, PvTTdscdma macMeas, bool autoAttenEquipped, IMacSyncEngine autoAttenEngine, AutoAttenuator autoAttenMop, IDataDictionary data, AutoFeGain autoFeGainMop, AutoPowerRanging autoPowerRangingMop)
        {
            m_tdscdmaPvTMeasurement = (TdscdmaPvTMeasurement)theMeas;
            m_macMeas = macMeas;
            m_isAutoRangingEnabled = autoAttenEquipped;
            m_commonIqAcq = autoAttenEngine;

            if (IoUtils.AutoFeGainAvailable())
            {
                m_AutoFeGainMop = autoFeGainMop;
            }
            else if (autoPowerRangingMop != null)
            {
                m_AutoPowerRangingMop = autoPowerRangingMop;
            }
            else if (m_isAutoRangingEnabled)
            {
                m_autoAttenMop = autoAttenMop;
            }

            m_data = data;

            // Binding runs once here, so every later call works through the same cached parameter
            // objects. Both bind methods fetch "Peak To Mean Ratio For Standard", into two
            // separate fields.
            BindData();
            BindModeSpecificData();
        }


        /// <summary>
        /// Caches references to dictionary parameters. Fields read through the indexer with an as
        /// cast become null if the stored object has another type.
        /// </summary>
        private void BindData()
        {
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_infoBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_averageState = DicUtil.SafeBind(m_data, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
            m_averageNumber = DicUtil.SafeBind(m_data, "Average Number", typeof(IIntParameter)) as IIntParameter;
            m_averageMode = DicUtil.SafeBind(m_data, "Average Mode", typeof(IExpRepeatParameter)) as IExpRepeatParameter;
            m_mechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = DicUtil.SafeBind(m_data, "AutoCalcMechAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;
            m_elecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = DicUtil.SafeBind(m_data, "AutoCalcElecAttenValue", typeof(IDoubleParameter)) as IDoubleParameter;
            m_elecAttenAvailable = DicUtil.SafeBind(m_data, "ElecAttenuationAvailable", typeof(IBooleanParameter)) as IBooleanParameter;
            m_elecAttenOnOff = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_elecAttenBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_FeGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            m_MixerLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            m_PeakToMeanRatio = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_internalPreampOnOff = DicUtil.SafeBind(m_data, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter;
            m_enforceAutoAtten = DicUtil.SafeBind(m_data, "_EnforceAutoAtten", typeof(IBooleanParameter)) as IBooleanParameter;
            m_peakPowerHolder = DicUtil.SafeBind(m_data, "PVT_MaxPwrInLastAcqOrAutoAtten", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
            m_preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            // Both are dereferenced in SetupOtherParameters with no null check, so these keys must
            // hold IIntParameter objects.
            m_slotNum = m_data["PvT_SlotNum"] as IIntParameter;
            m_pointsInResultTrace = m_data["PVT_PointsInResultTrace"] as IIntParameter;

            // Caches the external gain references that GetExtGainValue reads during ranging and
            // attenuation setup.
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Fills the peak-to-mean ratio that DoAutoAttenuation needs; a null here makes auto
        /// attenuation return without running.
        /// </summary>
        private void BindModeSpecificData()
        {
            m_peakToMeanRatio = m_data["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
        }

        /// <summary>
        /// Configures the basic MAC engine
        /// </summary>
        public void SetMacOnSetup()
        {
            // Output values are copied before any ranging or parameter copy.
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);

            // If the hardware cannot set receiver frequency and power range, no ranging runs and
            // trigger setup gets the sentinel -999.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // Auto gain mode uses automatic front-end gain when it is kept, otherwise the auto
                // attenuation path. Manual mode reuses the stored peak power without ranging.
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
                {
                    if (m_AutoFeGainMop != null)
                    {
                        AutoFeGain();
                        TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
                    }
                    else
                    {
                        AutoAtten();
                    }
                }
                else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)
                {
                    TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
                }
                else
                {
                    // The remaining gain mode. Power ranging runs before auto front-end gain, so
                    // when power ranging skips its acquisition it can still reuse the peak from an
                    // earlier front-end gain run. Either way, the peak holder ends up with the
                    // last writer's value. On the first call no front-end gain has run yet, so
                    // nothing is reused.
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                    TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
                }
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, m_data, -999);
            }
            // The copies run together while SyncRoot is held, so they see one consistent set of
            // dictionary values.
            lock (DataObject.SyncRoot)
            {
                SetupAveragePara();
                SetupSweepControlPara();
                SetupAcquisitionTime();
                SetupOtherParameters();
                SetupIFBwParameters();
                SetupBurstDetectParams();
                SetupDiagAcqParams();

                // Runs after ranging, so the front-end gain and MPA preamp values written by
                // AutoFeGain reach the MAC object on the same setup.
                SetupAttenParameters();

                SetupTDSCDMAParameters();
            }
        }

        /// <summary>
        /// EXP maps to Expon and REP to Repeat_Expon; any other mode leaves AverageMode as it was.
        /// </summary>
        private void SetupAveragePara()
        {
            m_macMeas.AverageState = m_averageState.Value;
            m_macMeas.AverageNumber = m_averageNumber.Value;
            if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.EXP)
            {
                m_macMeas.AverageMode = PvTTdscdma.AverageModeSelection.Expon;
            }
            if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.REP)
            {
                m_macMeas.AverageMode = PvTTdscdma.AverageModeSelection.Repeat_Expon;
            }
        }

        private void SetupSweepControlPara()
        {
            m_macMeas.ContinuousMode = m_tdscdmaPvTMeasurement.ContinuousMode.Value;
        }
        private void SetupAcquisitionTime()
        {
            SetupAcquisitionTimeTdscdma();
        }
        /// <summary>
        /// Chip period is 1/1.28e6 = 0.78125 µs. Capture is 2 × 5 ms = 10 ms. The display margin is
        /// 150 chips ≈ 117.19 µs and the trailing extra is 8 chips = 6.25 µs.
        /// </summary>
        private void SetupAcquisitionTimeTdscdma()
        {
            const double chiprate = 1.28e6;
            const double chippiriod = 1 / chiprate;
            m_macMeas.RequestedCaptureTime = 2 * SUBFRAME_LENGTH;

            m_macMeas.DisplayMarginTime = 150 * chippiriod;
            m_macMeas.ExtraTrailingCaptureTime = 4 * 2 * chippiriod; //Burst detection & Power Averaging uses 8 chips
            // Advanced-trigger and DHCP-auto sources get 1 ms of extra leading capture; every
            // other source gets the same 8 chips as the trailing side.
            if (((TriggerSource)m_data.SafeGet<IEnumParameter>("TriggerSource").Value).Equals(TriggerSource.ADV_TRIG_MEAS) || ((TriggerSource)m_data.SafeGet<IEnumParameter>("TriggerSource").Value).Equals(TriggerSource.DHCP_AUTO))
            {
                m_macMeas.ExtraHeadingCaptureTime = 0.001;
            }
            else
            {
                m_macMeas.ExtraHeadingCaptureTime = 4 * 2 * chippiriod; //Burst detection & Power Averaging uses 8 chips
            }
        }

        private void SetupOtherParameters()
        {


            m_macMeas.CenterFrequency = ((IFrequencyParameter)m_data["Center Frequency"]).Value;
            // Each slot gets 2000 trace points, for example 3 slots give 6000. The value is stored
            // back into the dictionary before it is copied.
            m_pointsInResultTrace.Value = 2000 * m_slotNum.Value;
            m_macMeas.PointsInResultTrace = m_pointsInResultTrace.Value;

            // The IF gain flag maps to 10.0 when on and 0.0 when off. The same flag sets
            // IfGainHigh on the ranging helpers.
            if ((DicUtil.SafeBind(m_data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value)
            {
                m_macMeas.IFGain = 10.0;
            }
            else
            {
                m_macMeas.IFGain = 0.0;
            }

            m_macMeas.PreSelectorOffset = (double)((IFrequencyParameter)m_data["Preselector Adjust"]).Value;

            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            // The boolean dither parameter maps onto the MAC On/Off dither enum.
            if (((IBooleanParameter)m_data["PVT_AdcDither"]).Value == true)
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.On;
            }
            else
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Off;
            }

        }

        /// <summary>
        /// The RRC path needs KeyOfRRC as well as arbitrary sample rate support. KeyOfRRC is
        /// static, so one setting applies to every instance, and it starts false, which selects the
        /// Gaussian path. Both paths set IFBW to the info bandwidth.
        /// </summary>
        private void SetupIFBwParameters()
        {
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable && KeyOfRRC)
            {
                m_macMeas.ArbitrarySampleRate = true;
            }
            else
            {
                m_macMeas.ArbitrarySampleRate = false;
            }

            if (IFPathStateHelpers.IsArbitrarySampleRateActive(m_data) && KeyOfRRC)
            {
                m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, false, false);
                m_macMeas.ChannelFilterShape = BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum.SquareRrc; //RRC
                m_macMeas.IFBW = m_infoBw.Value;
                m_macMeas.ChannelFilterAlpha = 0.22;
                m_macMeas.RrcFilterIsUsed = true;
                m_macMeas.ChannelFilterBandwidth = 0.8;
            }
            else
            {
                m_macMeas.IFTypeAuto = MiscEnums.IFAutomationType.Optimal;
                m_macMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;
                m_macMeas.IFBW = m_infoBw.Value;
                m_macMeas.RrcFilterIsUsed = false;
            }

            // The flatness enum value is cast straight onto the MAC OnOff enum, so the two enums
            // must share numeric values.
            m_macMeas.TimeCorrections = (MAC.MiscEnums.OnOff)((IEnumParameter)m_data["PVT_IFFlatnessOnOff"]).Value;
            m_macMeas.PreFilterBW = ((IFrequencyParameter)m_data["PVT_PreAdcFilterBw"]).Value;

        }

        /// <summary>
        /// Passes the stored peak power to trigger setup when auto ranging or auto front-end gain
        /// is configured, otherwise the -999 sentinel.
        /// </summary>
        private void SetMacTriggerParams()
        {
            if (m_isAutoRangingEnabled || m_AutoFeGainMop != null)
            {
                TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, m_data, -999);
            }
        }

        /// <summary>
        /// The same three source settings go to the MAC object and, when present, to the IQ engine,
        /// so both read data from one place.
        /// </summary>
        private void SetupDiagAcqParams()
        {
            m_macMeas.DataSourceLocationType = (PhysicsEnums.LocationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
            m_macMeas.DataSourceLocation = ((IStringParameter)m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
            m_macMeas.DataSourceSimulationType = (PhysicsEnums.SimulationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;

            if (m_commonIqAcq != null)
            {
                m_commonIqAcq.Variables["DataSourceLocationType"].Value = (PhysicsEnums.LocationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
                m_commonIqAcq.Variables["DataSourceLocation"].Value = ((IStringParameter)m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
                m_commonIqAcq.Variables["DataSourceSimulationType"].Value = (PhysicsEnums.SimulationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;
            }
        }

        /// <summary>
        /// Asks the factory whether an auto attenuation acquisition is needed. If so, it runs one
        /// and uses the measured peak for triggering. If not, it marks the peak holder with -999
        /// and triggers from the stored detected burst peak level.
        /// </summary>
        private void AutoAtten()
        {
            bool doAcq = AttenParamFactory.AutoAttenRequired(
                                  m_data["PlatformDatabase"] as Hashtable,
                                  m_elecAttenAvailable.Value,
                                  m_elecAttenOnOff.Value,
                                  m_enforceAutoAtten.Value,
                                  (PreAdjustAttenMethod)m_preAdjustAtten.Value,
                                  m_internalPreampOnOff.Value,
                                  m_isAutoRangingEnabled);

            if (doAcq)
            {
                // The combination type is computed while the enforce flag still holds its current
                // value.
                var attCombType = AttenParamFactory.GetAttenCombinationType(
                                                    m_elecAttenAvailable.Value,
                                                    m_elecAttenOnOff.Value,
                                                    m_enforceAutoAtten.Value,
                                                    (PreAdjustAttenMethod)m_preAdjustAtten.Value);

                // Clearing the enforce flag means the next setup's AutoAttenRequired no longer
                // sees a forced request.
                m_enforceAutoAtten.Value = false;
                DoAutoAttenuation(attCombType);
                TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
            }
            else
            {
                m_peakPowerHolder.Value = -999;
                double range = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_macMeas, m_data, range);
            }
        }

        /// <summary>
        /// Runs one peak search over a 5 ms IQ capture with a fixed 25 MHz IF bandwidth and the
        /// measured peak-to-mean mode. If the helper or ratio is missing it returns early, and
        /// AutoAtten then triggers from the peak holder's previous value.
        /// </summary>
        private void DoAutoAttenuation(AttenCombinationType attCombType)
        {
            if (m_autoAttenMop == null || m_peakToMeanRatio == null)
            {
                return;
            }
            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            m_autoAttenMop.CentFreq = m_centerFrequency.Value;
            m_autoAttenMop.IfBw = 25000000;
            m_autoAttenMop.IqAcqTime = SUBFRAME_LENGTH;
            m_autoAttenMop.MAttenInitValue = m_mechAtten.Value;
            m_autoAttenMop.IfGainHigh = (DicUtil.SafeBind(m_data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
            m_autoAttenMop.InfoBw = m_infoBw.Value;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            m_autoAttenMop.PeakToMeanRatio = m_peakToMeanRatio.Value;
            // Ranging accounts for the external gain chosen by GetExtGainValue, for example a
            // selected 20 dB preamp gain.
            m_autoAttenMop.AmplitudeAdjustment = GetExtGainValue();

            AutoAttenuator.AttenAndMaxPowerValueResult autoResult = m_autoAttenMop.Operate();

            // Results go back into the dictionary; the computed attenuation values are stored
            // separately from the user's mechanical and electrical settings.
            m_autoCalcElecAtten.Value = autoResult.EAttenValue;
            m_autoCalcMechAtten.Value = autoResult.MAttenValue;
            m_peakPowerHolder.Value = autoResult.PeakPower;
        }

        /// <summary>
        /// With no helper it raises a debug assert and returns, leaving the front-end gain and peak
        /// holder unchanged. Otherwise it ranges over 5 ms of IQ data and writes front-end gain,
        /// MPA preamp state and peak power back.
        /// </summary>
        protected void AutoFeGain()
        {
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null, string.Empty, string.Empty, null);
                return;
            }
            // Only the dictionary-derived inputs are set under the lock; the acquisition itself
            // runs outside it.
            lock (DataObject.SyncRoot)
            {
                m_AutoFeGainMop.CentFreq = m_centerFrequency.Value;
                m_AutoFeGainMop.IfBw = 25000000;
                m_AutoFeGainMop.IfGainHigh = (DicUtil.SafeBind(m_data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
                m_AutoFeGainMop.InfoBw = m_infoBw.Value;
                m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }
            m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoFeGainMop.IqAcqTime = SUBFRAME_LENGTH;

            m_AutoRangeResults = m_AutoFeGainMop.Operate();
            m_autoFeGainHasRun = true;
            bool rangeSuccess = m_AutoRangeResults.RangeSuccess;

            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
        }

        /// <summary>
        /// Reads the enforce and pre-adjust parameters fresh from the dictionary and passes true as
        /// the factory's last argument. When an acquisition runs, the enforce flag is cleared only
        /// afterwards. When none runs and no front-end gain has run, the peak holder keeps its
        /// current value.
        /// </summary>
        private void AutoPowerRanging()
        {
            var enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            bool doAcq =
                AttenParamFactory.AutoPowerRangingRequired(
                    m_data.SafeGet<Hashtable>("PlatformDatabase"),
                    enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, true);

            if (doAcq)
            {
                DoPowerRanging();
                enforceAutoAtten.Value = false;
            }
            else
            {
                if (m_autoFeGainHasRun)
                {
                    m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
                }
            }
        }

        /// <summary>
        /// Sets up ranging for TD-SCDMA at the center frequency and info bandwidth, seeded from
        /// "RangeInDbm", with a 5 ms fast-IF acquisition. The measured peak goes into both the peak
        /// holder and "AutoCalcRFInputPowerRange". A missing helper raises a debug assert and
        /// writes nothing.
        /// </summary>
        private void DoPowerRanging()
        {
            if (m_AutoPowerRangingMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", m_AutoPowerRangingMop != null, string.Empty, string.Empty, null);
                return;
            }
            lock (DataObject.SyncRoot)
            {
                m_AutoPowerRangingMop.GeneralSetup(MeasMode.TDSCDMA, m_centerFrequency.Value, false, m_infoBw.Value);
                m_AutoPowerRangingMop.AcquisitionTime = SUBFRAME_LENGTH;
                m_AutoPowerRangingMop.IfTypeAuto = MiscEnums.IFAutomationType.Fast;
                m_AutoPowerRangingMop.PeakPower = DDUtil.ExtractDoubleVal(m_data, "RangeInDbm");
            }
            AutoPowerRanging.AutoRangeResults results = m_AutoPowerRangingMop.Operate();
            m_peakPowerHolder.Value = results.PeakPower;
            IDoubleParameter autoRange = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoRange.Value = results.PeakPower;
        }

        private void SetupAttenParameters()
        {
            m_macMeas.MechAttenuation = m_mechAtten.Value;
            m_macMeas.ElecAttBypass = m_elecAttenBypass.Value;
            m_macMeas.ElecAttenuation = m_elecAtten.Value;
            m_macMeas.FeGain = m_FeGain.Value;
            m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            var internalPreampParam = (IBooleanParameter)m_data["Internal Preamp"];
            var internalPreampBandParam = (IEnumParameter)m_data["Internal Preamp Band"];
            // External gain is applied as negative attenuation; a 20 dB gain becomes an
            // ExternalAtten of -20.
            m_macMeas.ExternalAtten = -GetExtGainValue();
        }

        private void SetupBurstDetectParams()
        {
            m_macMeas.NoiseFloor = (DicUtil.SafeBind(m_data, "PvT_NoiseFloor", typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value;
        }

        /// <summary>
        /// Builds the expected start times for the 9 slots; TdscdmaUtilities.SlotStartTime must
        /// hold at least 9 entries. Slots before the analysis start slot are moved into the next
        /// subframe. For example, start slot 2 adds 5 ms to slots 0 and 1, and slots 2 to 8 keep
        /// their base times.
        /// </summary>
        private void SetupTDSCDMAParameters()
        {
            int slotNum = (int)(StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_data.SafeGet<IEnumParameter>("Analysis TimeSlot").Value;
            double[] slotTimes = new double[9];
            for (int slotCounter = 0; slotCounter < 9; slotCounter++)
            {
                slotTimes[slotCounter] = TdscdmaUtilities.SlotStartTime[slotCounter];
            }
            if (slotNum != 0) //add subframe time to calculate which subframe it is
            {
                for (int i = 0; i < slotNum; i++)
                {
                    slotTimes[i] += SUBFRAME_LENGTH;
                }
            }
            m_macMeas.StartSlot = slotNum;
            m_macMeas.SlotNum = m_slotNum.Value;
            m_macMeas.ExpectSlotStartTime = slotTimes;
            m_macMeas.ExpectSlotWidthTime = TdscdmaUtilities.SlotWidth;
        }

        /// <summary>
        /// Obtains references to extern gain data objects
        /// and caches them for later use
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            // Each reference may be null if the key holds another type; GetExtGainValue then
            // returns 0 for that choice.
            m_extGainPreamp = m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMs = m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBts = m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = m_data["ExternalGainValueSelection"] as IEnumParameter;
        }
        /// <summary>
        /// Gets the value of external gain based on the currently selected enum value
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    return m_extGainPreamp == null ? 0 : m_extGainPreamp.Value;
                }
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
                {
                    return m_extGainBts == null ? 0 : m_extGainBts.Value;
                }
                return m_extGainMs == null ? 0 : m_extGainMs.Value;
            }
            return 0;
        }
    }

}
