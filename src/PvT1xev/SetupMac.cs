/*
 * Copies the Power vs Time setup from a string-keyed data dictionary into a PvT1xev MAC
 * measurement object. SetMacOnSetup is the entry point. It first handles the front-end gain mode,
 * which may run an auto attenuation search, an auto power ranging pass or neither, and then passes
 * a peak power to the trigger setup. Next, under DataObject.SyncRoot, it writes burst sync,
 * capture timing, IF, burst detection, diagnostic source and attenuator settings. The constructor
 * binds the parameters and creates at most one ranging helper on the shared acquisition engine,
 * and ReleaseResources frees it. The detected peak power moves between these steps in one shared
 * parameter, which some paths set to -999 when no ranging runs.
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

namespace BriroDor.Measurements.PvT1xev
{
    using PvT1xev = BriroDor.MAC.PvT1xev;

    public class SetupMac
    {
        /// <summary>
        /// Every Setup method writes into this measurement object, which the caller supplies.
        /// </summary>
        private PvT1xev m_MacMeas;
        private IBooleanParameter m_isAutoRangingEnabled;
        /// <summary>
        /// Both ranging helpers run on this engine, and SetupDiagAcqParams mirrors the data-source
        /// settings into its Variables. When it is null, no helper is created and auto ranging is
        /// switched off.
        /// </summary>
        private IMacSyncEngine m_CommonIQAcq;

        private IEnumParameter m_FeGainMode;

        // Auto attenuator MOP and ranging params
        private AutoAttenuator m_AutoAttenMop = null;
        /// <summary>
        /// The constructor creates at most one of this and m_AutoAttenMop, chosen by
        /// IoUtils.RFInputPowerRangingAvailable. Both stay null when no engine is given.
        /// </summary>
        private AutoPowerRanging m_autoPowerRangingMop = null;
        /// <summary>
        /// DoPowerRanging fills this result, and AutoPowerRanging reads its PeakPower right after
        /// that call.
        /// </summary>
        private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;
        private IDataDictionary m_data;
        /// <summary>
        /// Used only to look up the peak-to-mean ratio; it stays null when parentApp is null.
        /// </summary>
        private IDataDictionary m_appData;
        // Software Input Parameters
        private IFrequencyParameter m_CenterFrequency;
        private IFrequencyParameter m_InfoBw;
        /// <summary>
        /// Set to 0.0008333333333333334 s in InitializeModeSpecificData. It serves as the slot
        /// length for capture time and as the acquisition time of both ranging helpers.
        /// </summary>
        private double m_FrameTime;
        private IRelativeAmplitudeParameter m_ElecAtten;
        private IRelativeAmplitudeParameter m_MechAtten;
        private IDoubleParameter m_AutoCalcElecAtten;
        private IDoubleParameter m_AutoCalcMechAtten;
        private IBooleanParameter m_ElecAttenAvailable;
        private IBooleanParameter m_ElecAttenOnOff;
        private IBooleanParameter m_ElecAttenBypass;
        private IBooleanParameter m_EnforceAutoAtten;
        private IEnumParameter m_PreAdjustAtten;
        private IBooleanParameter m_InternalPreampOnOff;
        /// <summary>
        /// This peak power goes to TriggerUtils.SetMacParameters. It is filled from a ranging
        /// result or set to -999.
        /// </summary>
        private IDoubleParameter m_PeakPowerHolder;

        /// <summary>
        /// BindData has to run before the null-engine branch below, because that branch writes
        /// m_isAutoRangingEnabled, which BindData binds.
        /// </summary>
        public SetupMac(PvT1xev macMeas, IMacSyncEngine autoAttenEngine, IDataDictionary data, IApplication parentApp)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_FeGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            if (parentApp != null)
            {
                m_appData = parentApp.DataDictionary;
            }

            BindData();
            InitializeModeSpecificData();

            m_CommonIQAcq = autoAttenEngine;
            if (m_CommonIQAcq != null)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIQAcq, data);
                }
                else
                {
                    m_AutoAttenMop = new AutoAttenuator(m_CommonIQAcq, data);
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in WcdmaRhoMeas.", m_AutoAttenMop != null);
                }
            }
            else
            {
                // Without an engine there is no helper, so the auto-ranging flag is cleared.
                // AutoAtten and AutoPowerRanging both pass this flag to their AttenParamFactory
                // checks.
                m_isAutoRangingEnabled.Value = false;
            }
        }

        private void BindData()
        {
            m_CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_InfoBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");

            m_MechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_ElecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttenAvailable = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_ElecAttenOnOff = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttenBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_InternalPreampOnOff = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_EnforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_PeakPowerHolder = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            m_PreAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            m_isAutoRangingEnabled = m_data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
        }

        private void InitializeModeSpecificData()
        {
            m_FrameTime = 0.0008333333333333334;
        }

        /// <summary>
        /// Ranging runs before the locked writes because TriggerUtils.SetMacParameters is called
        /// with the peak power that ranging may produce.
        /// </summary>
        public void SetMacOnSetup()
        {
            InputOutputUtility.SetOutputValues(m_data, m_MacMeas);

            // In Auto mode the attenuation search runs. In Manual mode the trigger uses the stored
            // peak power with no ranging. Any other value (Off) runs power ranging first, but only
            // on hardware that supports it.
            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
            {
                AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)
            {
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_PeakPowerHolder.Value);
            }
            else // OFF
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_PeakPowerHolder.Value);
            }
            // All remaining writes happen under DataObject.SyncRoot, the same lock that
            // DoAutoAttenuation and DoPowerRanging take while they read their inputs.
            lock (DataObject.SyncRoot)
            {
                // Common
                m_MacMeas.StepsToExecute = PvT1xev.StepsToExecuteType.AcquireOnly;
                SetupBurstSyncType();
                SetupAcquisitionTime();
                SetupOtherParameters();
                SetupIFBwParameters();
                SetupBurstDetectParams();
                SetupDiagAcqParams();
                SetupAttenParameters();
            }
        }

        /// <summary>
        /// Frees whichever ranging helper the constructor created, and does nothing when there is
        /// none.
        /// </summary>
        public void ReleaseResources()
        {
            if (m_AutoAttenMop != null)
            {
                m_AutoAttenMop.ReleaseResources();
            }
            if (m_autoPowerRangingMop != null)
            {
                m_autoPowerRangingMop.ReleaseResources();
            }
        }

        private void SetupBurstSyncType()
        {
            // The integer enum value is cast straight to MAC.PvT.BurstSyncType, so the two enums
            // must keep matching values.
            m_MacMeas.BurstSync = (MAC.PvT.BurstSyncType)m_data.SafeGet<IEnumParameter>(NameStrings_PVT_Meas_PVTMeasSetup.PVT_Meas_SlotType).Value;
        }

        private void SetupAcquisitionTime()
        {
            int numSlots = m_data.SafeGet<IIntParameter>("PvT_CaptureNumFrames").Value;
            double displayMargin = m_data.SafeGet<ITimeParameter>("PvT_DisplayMarginTime").Value;
            double extraHeading = m_data.SafeGet<ITimeParameter>("PvT_ExtraHeadingCaptureTime").Value;

            // Capture covers numSlots slots minus the part of the last slot after the burst width.
            // For example, 3 slots give 3 × 0.000833333 − (0.000833333 − 0.000182292) =
            // 0.001848958 s. The 0.000182292 s is the same burst width that SetupBurstDetectParams
            // sets.
            m_MacMeas.RequestedCaptureTime = numSlots * m_FrameTime - (m_FrameTime - 0.00018229166666666667);
            m_MacMeas.DisplayMarginTime = displayMargin;
            m_MacMeas.ExtraHeadingCaptureTime = extraHeading;
            // Trailing capture is 33 frames, 33 × 0.000833333 = 0.0275 s.
            m_MacMeas.ExtraTrailingCaptureTime = 33.0 * m_FrameTime;
        }

        private void SetupOtherParameters()
        {
            m_MacMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            bool p = m_data.SafeGet<IBooleanParameter>("PVT_HWVideoDecimationAuto").Value;
            if (p)
                m_MacMeas.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Auto;
            else
                m_MacMeas.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Manual;
            m_MacMeas.VideoDecimation = m_data.SafeGet<IIntParameter>("PVT_HWVideoDecimation").Value;
            m_MacMeas.PointsInResultTrace = m_data.SafeGet<IIntParameter>("PVT_PointsInResultTrace").Value;
            IBooleanParameter ifGainP = m_data.SafeGet<IBooleanParameter>("IFGain");
            // The IF gain switch becomes 10.0 when on and 0.0 when off. DoAutoAttenuation passes
            // the same flag as IfGainHigh.
            m_MacMeas.IFGain = ifGainP.Value ? 10.0 : 0.0;
            m_MacMeas.PreSelectorOffset = m_data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            if (m_data.SafeGet<IBooleanParameter>("PVT_AdcDither").Value)
            {
                m_MacMeas.ADCDither = MAC.PhysicsEnums.AdcDither.On;
            }
            else
            {
                m_MacMeas.ADCDither = MAC.PhysicsEnums.AdcDither.Off;
            }
        }

        private void SetupIFBwParameters()
        {
            // With the IF type forced to Manual, the bandwidth, filter shape, time corrections and
            // pre-filter width all come from the dictionary. The enum casts rely on matching
            // integer values.
            m_MacMeas.IFTypeAuto = MAC.MiscEnums.IFAutomationType.Manual;

            m_MacMeas.IFBW = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw").Value;
            m_MacMeas.FilterShape = (MAC.PhysicsEnums.RBWType)m_data.SafeGet<IEnumParameter>("PVT_IFFilterType").Value;
            m_MacMeas.TimeCorrections = (MAC.MiscEnums.OnOff)m_data.SafeGet<IEnumParameter>("PVT_IFFlatnessOnOff").Value;
            m_MacMeas.PreFilterBW = m_data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw").Value;
        }

        private void SetupDiagAcqParams()
        {
            m_MacMeas.DataSourceLocationType = (MAC.PhysicsEnums.LocationType)
                m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
            m_MacMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            m_MacMeas.DataSourceSimulationType = (MAC.PhysicsEnums.SimulationType)
                m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
            // Userphysics moved into commonAcq during auto-attenuation, so set that one up the same as m_MacMeas
            if (m_CommonIQAcq != null)
            {
                // These values are written through string-keyed Variables, so the keys must match
                // the engine's variable names.
                m_CommonIQAcq.Variables["DataSourceLocationType"].Value
                    = (MAC.PhysicsEnums.LocationType)
                        m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
                m_CommonIQAcq.Variables["DataSourceLocation"].Value = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
                m_CommonIQAcq.Variables["DataSourceSimulationType"].Value
                    = (MAC.PhysicsEnums.SimulationType)
                        m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
            }
        }

        /// <summary>
        /// AttenParamFactory.AutoAttenRequired decides whether a new search runs. On both branches
        /// TriggerUtils.SetMacParameters is called once with a peak power.
        /// </summary>
        private void AutoAtten()
        {
            bool attenRequired = AttenParamFactory.AutoAttenRequired(m_data["PlatformDatabase"] as Hashtable,
                    m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                    m_InternalPreampOnOff.Value, m_isAutoRangingEnabled.Value);
            if (attenRequired)
            {
                var attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                    m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenuation(attCombType);
                // The enforce flag is cleared only after the search has run, so one request forces
                // one search.
                m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_PeakPowerHolder.Value);
            }
            else
            {
                // With no search, the holder is set to -999. The value then read under the key the
                // holder was bound to in BindData is what goes to the trigger setup.
                m_PeakPowerHolder.Value = -999.000d;
                var peakPower = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, peakPower);
            }
        }

        /// <summary>
        /// Runs the auto attenuator only when it exists and the parent app supplies a peak-to-mean
        /// ratio. Otherwise it returns without touching the peak power holder or the calculated
        /// attenuations.
        /// </summary>
        private void DoAutoAttenuation(AttenCombinationType attCombType)
        {
            // m_appData is null when no parent app was given, and the peak-to-mean parameter is
            // then treated as missing.
            var peakToMeanRatioP = m_appData != null ? m_appData["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter : null;
            if (m_AutoAttenMop != null && peakToMeanRatioP != null)
            {
                // Only the inputs copied from shared parameters are read under the lock. The fixed
                // settings and the Operate call come after it.
                lock (DataObject.SyncRoot)
                {
                    m_AutoAttenMop.CentFreq = m_CenterFrequency.Value;
                    m_AutoAttenMop.IqAcqTime = m_FrameTime;
                    m_AutoAttenMop.MAttenInitValue = m_MechAtten.Value;
                    m_AutoAttenMop.IfGainHigh = m_data.SafeGet<IBooleanParameter>("IFGain").Value;
                    m_AutoAttenMop.InfoBw = m_InfoBw.Value;
                    m_AutoAttenMop.PeakToMeanRatio = peakToMeanRatioP.Value;
                    m_AutoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, true);
                }

                // Fixed search settings: peak search on IQ pairs with a 25 MHz IF bandwidth,
                // dither off, a full rather than partial calculation and a measured peak-to-mean
                // mode.
                m_AutoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
                m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
                m_AutoAttenMop.IfBw = 25e6;
                m_AutoAttenMop.AttenCombination = attCombType;
                m_AutoAttenMop.IsDitherOn = false;
                m_AutoAttenMop.IsPartialCalc = false;
                m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;

                var result = m_AutoAttenMop.Operate();
                lock (DataObject.SyncRoot)
                {
                    // Calculated attenuations are stored only when Pre-Adjust Atten is not None or
                    // a search was enforced. m_EnforceAutoAtten is still set at this point,
                    // because AutoAtten clears it only after this method returns.
                    if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.None) || m_EnforceAutoAtten.Value)
                    {
                        m_AutoCalcElecAtten.Value = result.EAttenValue;
                        m_AutoCalcMechAtten.Value = result.MAttenValue;
                    }
                }
                // The peak power is stored whether or not the attenuations were kept.
                m_PeakPowerHolder.Value = result.PeakPower;
            }
        }

        /// <summary>
        /// Copies attenuator and preamp state into the measurement. A preamp that is on but has a
        /// band other than Low or Full is sent as Off.
        /// </summary>
        private void SetupAttenParameters()
        {
            m_MacMeas.MechAttenuation = m_MechAtten.Value;
            m_MacMeas.ElecAttBypass = m_ElecAttenBypass.Value;
            m_MacMeas.ElecAttenuation = m_ElecAtten.Value;

            IBooleanParameter preampStateP = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preampBandP = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
            if (preampStateP.Value)
            {
                switch ((PreampBand)preampBandP.Value)
                {
                    case PreampBand.Low:
                        m_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Low;
                        break;
                    case PreampBand.Full:
                        m_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Full;
                        break;
                    default:
                        m_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Off;
                        break;
                }
            }
            else
            {
                m_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Off;
            }
            // External gain is passed with its sign flipped, so a gain of +10 dB becomes an
            // external attenuation of -10 dB.
            m_MacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, true);
        }

        /// <summary>
        /// Runs only in the Off gain mode on hardware with RF input power ranging. It reads the
        /// same _EnforceAutoAtten and Pre-Adjust Atten keys that AutoAtten uses through its bound
        /// fields.
        /// </summary>
        private void AutoPowerRanging()
        {
            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter enforceAutoRanging = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAuto = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool powerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformDatabase, enforceAutoRanging.Value, (PreAdjustAttenMethod)preAdjustAuto.Value, m_isAutoRangingEnabled.Value);
            if (powerRangingRequired)
            {
                DoPowerRanging();
                // Now reset Force Power Ranging flag
                enforceAutoRanging.Value = false;
                // DoPowerRanging fills m_autoPowerRangingResults, so its PeakPower is valid only
                // after that call.
                m_PeakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
            else
            {
                // With no ranging, the holder gets -999 before SetMacOnSetup passes it to the
                // trigger setup.
                m_PeakPowerHolder.Value = -999.000d;
            }
        }

        /// <summary>
        /// Sets up the helper in CDMA1XEVDO mode with one slot of acquisition, seeded from
        /// RangeInDbm. It then stores the peak power it finds in AutoCalcRFInputPowerRange.
        /// </summary>
        private void DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                m_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA1XEVDO, m_CenterFrequency.Value,
                    false, m_InfoBw.Value);

                m_autoPowerRangingMop.AcquisitionTime = m_FrameTime;
                m_autoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
            }
            // Operate runs outside the lock, as it does in DoAutoAttenuation.
            m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();
            var autoCalcElec = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcElec.Value = m_autoPowerRangingResults.PeakPower;
        }

        /// <summary>
        /// Writes burst detection, slot timing, averaging and time reference settings.
        /// PvT_CaptureNumFrames sets both the number of bursts to look for here and the capture
        /// length in SetupAcquisitionTime.
        /// </summary>
        private void SetupBurstDetectParams()
        {
            m_MacMeas.ThresholdLevel = m_data.SafeGet<IDoubleParameter>("PvT_ThresholdLvl").Value;

            AbsRelType thresType = (AbsRelType)m_data.SafeGet<IEnumParameter>("PvT_ThresholdType").Value;
            // Only Abs and Rel are handled, and any other value leaves IsThresholdLevelAbs
            // unchanged.
            switch (thresType)
            {
                case AbsRelType.Abs:
                    m_MacMeas.IsThresholdLevelAbs = true;
                    break;
                case AbsRelType.Rel:
                    m_MacMeas.IsThresholdLevelAbs = false;
                    break;
            }

            m_MacMeas.IdleSlotFiltering = m_data.SafeGet<IBooleanParameter>("PvT_IdleSlotFiltering").Value;
            m_MacMeas.IdleSlotThreshold = m_data.SafeGet<IDoubleParameter>("PvT_IdleSlotThreshold").Value;
            // Only the first element of the offset array is used.
            m_MacMeas.TimeRefOffset = m_data.SafeGet<ITimeParameterArray>("PvT_TimeRefOffset")[0].Value;
            m_MacMeas.BurstSlopeThreshold = m_data.SafeGet<IDoubleParameter>("PvT_BurstSlopeThreshold").Value;
            // The parameter is multiplied by the fixed factor 8.138020833333334e-07 before it
            // reaches the measurement; for example, 16 becomes about 1.302e-05.
            m_MacMeas.BurstSlopeDetectPeriod = m_data.SafeGet<IDoubleParameter>("PvT_BurstSlopeDetectPeriod").Value * 8.138020833333334e-07;
            m_MacMeas.NoiseFloor = m_data.SafeGet<IAmplitudeParameter>("PvT_NoiseFloor").Value;
            IEnumParameter radioDeviceP = m_data.SafeGet<IEnumParameter>("PvT_RadioDevice");

            // The trigger holdoff is fixed at 10 µs.
            m_MacMeas.TriggerHoldoff = 10.0e-6;
            m_MacMeas.AlwaysCalcSlope = true;

            // slotTime has the same value as m_FrameTime, and activePortion of it is the expected
            // burst width.
            double slotTime = 0.0008333333333333334;
            double activePortion = 0.21875;
            int numSlots = m_data.SafeGet<IIntParameter>("PvT_CaptureNumFrames").Value;
            m_MacMeas.MaxNumOfBurstsToFind = numSlots;
            m_MacMeas.ExpectedBurstSlotTime = slotTime;
            double burstPeriod = 0.00018229166666666667;
            // BS and MS both compute 0.000833333 × 0.21875 = 0.000182292 s, the starting value, so
            // every radio device ends with this width.
            switch ((RadioDevice)radioDeviceP.Value)
            {
                case RadioDevice.BS:
                    burstPeriod = slotTime * activePortion;
                    break;
                case RadioDevice.MS:
                    burstPeriod = slotTime * activePortion;
                    break;
            }
            m_MacMeas.ExpectedBurstWidthTime = burstPeriod;
            // The allowed burst width spans ±10% around the expected width, from 0.000164063 s to
            // 0.000200521 s.
            m_MacMeas.MaxAllowedBurstWidthTime = 1.1 * burstPeriod;
            m_MacMeas.MinAllowedBurstWidthTime = 0.9 * burstPeriod;

            var expRepeat = m_data.SafeGet<IExpRepeatParameter>("Average Mode").Value;
            // Repeating maps to true, and any other average mode maps to false.
            if (expRepeat == ExpRepeatParameter.ExpRepeat.Repeating)
            {
                m_MacMeas.AverageModeRepeat = true;
            }
            else
            {
                m_MacMeas.AverageModeRepeat = false;
            }

            m_MacMeas.AverageState = m_data.SafeGet<IBooleanParameter>("Average State").Value;
            m_MacMeas.AverageCounter = m_data.SafeGet<IIntParameter>("PVT_AverageCounter").Value;

            // The radio device enum value indexes the time reference array, so the array needs an
            // entry for each device value. The chosen element is cast to TimeRefType.
            m_MacMeas.TimeRef = (Keysight.SA.Data.TimeRefType)m_data.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int)radioDeviceP.Value].Value;
        }
    }
}
