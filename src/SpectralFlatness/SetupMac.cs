/*
 * Prepares a WLAN spectral-flatness measurement object before each acquisition, using settings
 * from the data dictionary and the platform database. SetMacParametersOnSetup first chooses a
 * ranging path from the front-end gain mode. That path is auto attenuation, the stored detected
 * peak power, or power ranging and auto front-end gain, and each one ends by handing a peak power
 * to TriggerUtils.SetMacParameters. Optionally a radio-standard detector runs and writes the
 * detected standard back into "WLANRadioStd". Then, under DataObject.SyncRoot, acquisition,
 * attenuation and OFDM demodulation settings are copied onto the measurement in that fixed order.
 * The dictionary flag _radioStdAutoDetectionAvailable carries state between calls and decides
 * whether ranging runs at all.
 */
using MiscEnums = BriroDor.MAC.MiscEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.SpectralFlatness
{
    using System;
    using System.Collections;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.Measurements.WlanEvm;
    using BriroDor.Measurements.WLANMeasUtil;
    using BriroDor.PlatformDatabase;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;

    public class SetupMac
    {
        /// <summary>
        /// Measurement object that receives every setting written by this class.
        /// </summary>
        private SpectralFlatnessWlan m_macMeas;
        private IDataDictionary m_data;
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator m_autoAttenMop;
        /// <summary>
        /// Optional shared IQ acquisition engine; it may be null, so SetAcqHandlerParameters checks
        /// it before mirroring the data-source settings into it.
        /// </summary>
        private IMacSyncEngine m_CommonIqAcq;
        /// <summary>
        /// Stays null when the constructor argument is omitted; only RadioStdAutoDetectionOperate
        /// uses it.
        /// </summary>
        private RadioStdAutoDetection m_radioStdAutoDetectionMop;
        /// <summary>
        /// Stays null when the constructor argument is omitted; only
        /// RadioStdAutoDetectionPowerRangingOperate uses it.
        /// </summary>
        private RadioStdAutoDetectionPowerRanging m_radioStdAutoDetectionPowerRangingMop;
        private Hashtable m_platformDB;
        private IMessageService m_messageService;
        protected BriroDor.Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;
        protected IRelativeAmplitudeParameter m_FeGain;
        protected IEnumParameter m_FeGainMode;
        /// <summary>
        /// Result of the last AutoFeGain run; its FeGain and MpaPreAmpState are pushed into the
        /// dictionary parameters right after the run.
        /// </summary>
        protected BriroDor.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults;
        protected IBooleanParameter m_MPAdapterPreamp;
        protected IFrequencyParameter m_infoBw;
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_AutoPowerRangingMop;
        /// <summary>
        /// Result of the last DoPowerRanging run. SetupAttenParameters copies its RFInputPowerRange
        /// only when that is non-null, so a skipped ranging leaves the previous range untouched.
        /// </summary>
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults1;
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults2;
        protected IRelativeAmplitudeParameter m_MixerLevelOffset;
        protected IFrequencyParameter m_centerFreq;
        /// <summary>
        /// Dictionary flag that gates the whole body of AutoAtten and AutoPowerRanging. It is set
        /// false right after a radio-standard detection, so the next setup call skips ranging and
        /// detection. It is set true when auto radio standard is off.
        /// </summary>
        protected IBooleanParameter _radioStdAutoDetectionAvailable;
        protected IBooleanParameter _radioStdAuto;
        /// <summary>
        /// Largest information bandwidth the platform offers, read once in the constructor; the
        /// detectors receive it capped at 160 MHz.
        /// </summary>
        protected double _InfoBwMax;

        /// <summary>
        /// Stores the collaborators and leaves the three optional operations null when they are not
        /// passed. The two radio-standard flags and the maximum info bandwidth are fetched here
        /// once. Later changes to the platform database's bandwidth limits are therefore not seen
        /// by this instance.
        /// </summary>
        public SetupMac(SpectralFlatnessWlan macMeas, IMacSyncEngine commonAcqHandler, BriroDor.Measurements.MeasurementOperation.AutoAttenuator autoAttenMop, BriroDor.Measurements.MeasurementOperation.AutoFeGain autoFeGainMop, IDataDictionary data, Hashtable platformDB, IMessageService messageService, BriroDor.Measurements.MeasurementOperation.AutoPowerRanging autoPowerRangingMop = null, RadioStdAutoDetection radioStdAutoDetectionMop = null, RadioStdAutoDetectionPowerRanging radioStdAutoDetectionPowerRangingMop = null)
        {
            this.m_macMeas = macMeas;
            this.m_CommonIqAcq = commonAcqHandler;
            this.m_autoAttenMop = autoAttenMop;
            this.m_AutoFeGainMop = autoFeGainMop;
            this.m_data = data;
            this.m_platformDB = platformDB;
            this.m_messageService = messageService;
            if (autoPowerRangingMop != null)
            {
                this.m_AutoPowerRangingMop = autoPowerRangingMop;
            }

            if (radioStdAutoDetectionMop != null)
            {
                this.m_radioStdAutoDetectionMop = radioStdAutoDetectionMop;
            }

            if (radioStdAutoDetectionPowerRangingMop != null)
            {
                this.m_radioStdAutoDetectionPowerRangingMop = radioStdAutoDetectionPowerRangingMop;
            }

            this._radioStdAutoDetectionAvailable = this.m_data.SafeGet<IBooleanParameter>(WlanNameStringModeSetup.RadioStdAutoDetectionAvailable);
            this._radioStdAuto = this.m_data.SafeGet<IBooleanParameter>("WLANRadioStd Auto");
            this._InfoBwMax = InfoBwUtils.GetMaxInfoBW(m_platformDB, true, false);
        }

        /// <summary>
        /// Entry point for one setup pass: fetches the parameter objects, runs the ranging path for
        /// the gain mode, then writes all settings to the measurement.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            InputOutputUtility.SetOutputValues(this.m_data, this.m_macMeas);
            // These parameter references are re-fetched on every pass; AutoFeGain and
            // SetupAttenParameters read them afterwards.
            this.m_FeGain = this.m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            this.m_FeGainMode = this.m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            this.m_MPAdapterPreamp = this.m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            this.m_infoBw = this.m_data.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
            this.m_MixerLevelOffset = this.m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            this.m_centerFreq = this.m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            // Any exception in ranging or in copying settings is caught below and reported through
            // DebugAssert. Every setup step after the failing one is then skipped for this pass.
            try
            {
                // Gain mode Off selects the auto-attenuation path, which may also run
                // radio-standard detection.
                if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    this.AutoAtten();
                }
                else if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Manual)
                {
                    // Manual mode does no ranging; the trigger parameters are derived from the
                    // peak power already stored in the dictionary.
                    double detectedPeakPowerLevelRFBurstRelValue = this.m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, detectedPeakPowerLevelRFBurstRelValue);
                }
                else
                {
                    // Every other mode may run both power ranging and auto front-end gain, each
                    // only when the hardware reports it available. Front-end gain runs second, so
                    // its peak power is the last one given to the trigger setup.
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        this.AutoPowerRanging();
                    }

                    if (IoUtils.AutoFeGainAvailable())
                    {
                        this.AutoFeGain();
                    }
                }

                // The three copy steps run under one lock so they read a consistent dictionary.
                // SetupAttenParameters must follow any AutoFeGain run because it copies the gain
                // that run stored.
                lock (DataObject.SyncRoot)
                {
                    this.SetAcqHandlerParameters();
                    this.SetupAttenParameters();
                    this.SetBebopParameters();
                }
            }
            catch (Exception e)
            {
                AssertUtil.DebugAssert("WlanFlatness.SetMacParametersOnSetup()", false, string.Empty, string.Empty, e);
            }
        }

        /// <summary>
        /// Runs auto attenuation and optional radio-standard detection, but only while
        /// _radioStdAutoDetectionAvailable is true; otherwise it does nothing.
        /// </summary>
        private void AutoAtten()
        {
            IBooleanParameter isElecAttenAvailable = this.m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter enforceAutoAttenuation = this.m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IBooleanParameter elecAttenBypass = this.m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter internalPreampState = this.m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preAdjustAtten = this.m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IDoubleParameter mAmplitudePeakPower = this.m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            if (this._radioStdAutoDetectionAvailable.Value)
            {
                // The platform database and the attenuator state decide whether an attenuation
                // search is needed this pass.
                bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(this.m_platformDB, isElecAttenAvailable.Value, elecAttenBypass.Value, enforceAutoAttenuation.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, internalPreampState.Value, true);
                if (autoAttenRequired)
                {
                    var attenCombinationType = AttenParamFactory.GetAttenCombinationType(isElecAttenAvailable.Value, elecAttenBypass.Value, enforceAutoAttenuation.Value, (PreAdjustAttenMethod)preAdjustAtten.Value);
                    this.DoAutoAttenation(attenCombinationType);
                    // Clearing the enforce flag after the search makes a forced auto attenuation
                    // happen once rather than on every pass.
                    enforceAutoAttenuation.Value = false;
                }
                else
                {
                    // Without a search, the stored detected peak power is passed unchanged to the
                    // trigger setup.
                    mAmplitudePeakPower.Value = this.m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, mAmplitudePeakPower.Value);
                }

                if (this._radioStdAuto.Value)
                {
                    // Detection runs after attenuation, so it acquires with the attenuation just
                    // chosen.
                    var radioStdAutoDetectionResults = RadioStdAutoDetectionOperate();
                    var radioStdParam = this.m_data.SafeGet<IEnumParameter>("WLANRadioStd");
                    radioStdParam.Value = WLANMeasUtilities.ConvertRadioStd(radioStdAutoDetectionResults.StdMode, radioStdAutoDetectionResults.Is11axMode, radioStdAutoDetectionResults.FFTLength, radioStdAutoDetectionResults.SubcarrierSpacing);

                    // Trace: on the first pass with auto radio standard on, attenuation and
                    // detection run and this flag becomes false. The next pass then skips this
                    // whole method, so neither runs again until the flag is true again.
                    this._radioStdAutoDetectionAvailable.Value = false;
                    return;
                }

                // With auto radio standard off, the flag is kept true so ranging repeats on every
                // pass.
                this._radioStdAutoDetectionAvailable.Value = true;
            }
        }

        /// <summary>
        /// Configures and runs the radio-standard detector. Only the parameter transfer is locked;
        /// the acquisition itself runs outside the lock.
        /// </summary>
        private RadioStdAutoDetectionBase.RadioStdAutoDetectionResults RadioStdAutoDetectionOperate()
        {
            RadioStdAutoDetectionBase.RadioStdAutoDetectionResults radioStdAutoDetectionResults;

            lock (DataObject.SyncRoot)
            {
                // A per-input frequency parameter contributes the RF main input's frequency; a
                // plain parameter contributes its own value.
                if (this.m_centerFreq is InputFreqSetParameter inputFreqSetParameter)
                {
                    this.m_radioStdAutoDetectionMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RFMain).Value;
                }
                else
                {
                    this.m_radioStdAutoDetectionMop.CentFreq = this.m_centerFreq.Value;
                }

                // Caps the detector bandwidth at 160 MHz: a 320 MHz platform maximum gives 160
                // MHz, while an 80 MHz maximum stays 80 MHz.
                this.m_radioStdAutoDetectionMop.IfBw = this._InfoBwMax <= 160000000.0 ? this._InfoBwMax : 160000000.0;
            }

            radioStdAutoDetectionResults = this.m_radioStdAutoDetectionMop.Operate();
            return radioStdAutoDetectionResults;
        }

        /// <summary>
        /// Same procedure as RadioStdAutoDetectionOperate, applied to the power-ranging variant of
        /// the detector.
        /// </summary>
        private RadioStdAutoDetectionBase.RadioStdAutoDetectionResults RadioStdAutoDetectionPowerRangingOperate()
        {
            RadioStdAutoDetectionBase.RadioStdAutoDetectionResults radioStdAutoDetectionResults;

            lock (DataObject.SyncRoot)
            {
                if (this.m_centerFreq is InputFreqSetParameter inputFreqSetParameter)
                {
                    this.m_radioStdAutoDetectionPowerRangingMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RFMain).Value;
                }
                else
                {
                    this.m_radioStdAutoDetectionPowerRangingMop.CentFreq = this.m_centerFreq.Value;
                }

                // Same 160 MHz cap as the plain detector.
                this.m_radioStdAutoDetectionPowerRangingMop.IfBw = this._InfoBwMax <= 160000000.0 ? this._InfoBwMax : 160000000.0;
            }

            radioStdAutoDetectionResults = this.m_radioStdAutoDetectionPowerRangingMop.Operate();
            return radioStdAutoDetectionResults;
        }

        /// <summary>
        /// Set up and run the Auto-Attenuator MOP
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            AutoAttenuator.AttenAndMaxPowerValueResult autoAttenResult;

            lock (DataObject.SyncRoot)
            {
                // Chooses the RF main input frequency when the center frequency is kept per input.
                if (this.m_centerFreq is InputFreqSetParameter inputFreqSetParameter)
                {
                    this.m_autoAttenMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RFMain).Value;
                }
                else
                {
                    this.m_autoAttenMop.CentFreq = this.m_centerFreq.Value;
                }

                // Starting mechanical attenuation, IF gain, bandwidth, peak-to-mean ratio and
                // external gain are read under the lock so they come from one consistent snapshot.
                this.m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(this.m_data, "Mechanical Atten");
                this.m_autoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal(this.m_data, "IFGain");
                this.m_autoAttenMop.InfoBw = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.InfoBw);
                this.m_autoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal(this.m_data, "Peak To Mean Ratio For Standard");
                this.m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(this.m_data, false);
            }

            this.m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            this.m_autoAttenMop.IfBw = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.InfoBw);
            this.m_autoAttenMop.IfTypeAuto = MiscEnums.IFAutomationType.Fast;

            // Search the start time of the burst on a span <= 40 ms
            double maxAcqTime = this.m_data.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength).MaxValue;
            // Example: a time search length maximum of 10 ms gives 10 ms, while a maximum of 100
            // ms is limited to 40 ms.
            this.m_autoAttenMop.IqAcqTime = Math.Min(maxAcqTime, 0.040);

            this.m_autoAttenMop.AttenCombination = attCombType;
            this.m_autoAttenMop.IsDitherOn = false;
            this.m_autoAttenMop.IsPartialCalc = false;
            this.m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;

            // The search runs outside the lock, and the result is written back under a new lock.
            autoAttenResult = this.m_autoAttenMop.Operate();
            //　In Pre-ADC.bypass mode, update elect atten value in FPanel directly.
            lock (DataObject.SyncRoot)
            {
                var prePreAdjustAttenParam = this.m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                var enforceAutoAttenuationParam = this.m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

                // Runs before AutoAtten clears _EnforceAutoAtten, so the enforce flag still
                // reflects the current request here.
                if (!prePreAdjustAttenParam.Value.Equals(PreAdjustAttenMethod.Off) || enforceAutoAttenuationParam.Value)
                {
                    var autoCalcEAttenValueParam = this.m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    autoCalcEAttenValueParam.Value = autoAttenResult.EAttenValue;
                    var autoCalcMAttenValueParam = this.m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
                    autoCalcMAttenValueParam.Value = autoAttenResult.MAttenValue;
                }
            }

            // The peak power found by the search drives the trigger setup.
            TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, autoAttenResult.PeakPower);
        }

        /// <summary>
        /// Counterpart of AutoAtten for instruments with RF input power ranging. It follows the
        /// same flag protocol: it runs only while the flag is true, clears it after detection, and
        /// sets it true otherwise.
        /// </summary>
        private void AutoPowerRanging()
        {
            IBooleanParameter enforceAutoAttenuation = this.m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAtten = this.m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IDoubleParameter mAmplitudePeakPower = this.m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            if (this._radioStdAutoDetectionAvailable.Value)
            {
                // Only the platform database, the enforce flag and the pre-adjust method decide
                // whether ranging is needed.
                bool isAutoAttenRequired = AttenParamFactory.AutoPowerRangingRequired(this.m_platformDB, enforceAutoAttenuation.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, true);
                if (isAutoAttenRequired)
                {
                    this.DoPowerRanging();
                    // One-shot enforce flag, as in AutoAtten.
                    enforceAutoAttenuation.Value = false;
                }
                else
                {
                    mAmplitudePeakPower.Value = this.m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                    TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, mAmplitudePeakPower.Value);
                }

                if (this._radioStdAuto.Value)
                {
                    // Uses the power-ranging variant of the detector rather than the plain one.
                    var radioStdAutoDetectionResults = RadioStdAutoDetectionPowerRangingOperate();
                    var radioStdParam = this.m_data.SafeGet<IEnumParameter>("WLANRadioStd");
                    radioStdParam.Value = WLANMeasUtilities.ConvertRadioStd(radioStdAutoDetectionResults.StdMode, radioStdAutoDetectionResults.Is11axMode, radioStdAutoDetectionResults.FFTLength, radioStdAutoDetectionResults.SubcarrierSpacing);

                    this._radioStdAutoDetectionAvailable.Value = false;
                    return;
                }

                this._radioStdAutoDetectionAvailable.Value = true;
            }
        }

        /// <summary>
        /// Runs power ranging, records its result for SetupAttenParameters, and publishes the found
        /// range.
        /// </summary>
        private void DoPowerRanging()
        {
            // Without the operation it only debug-asserts and returns, so
            // m_AutoPowerRangingResults keeps its previous value and no trigger setup happens
            // here.
            if (this.m_AutoPowerRangingMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", this.m_AutoPowerRangingMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                // Mode, center frequency, IF gain and bandwidth are passed in one call, and the
                // starting peak power comes from "RangeInDbm".
                this.m_AutoPowerRangingMop.GeneralSetup(MeasMode.WLAN, this.m_centerFreq.Value, this.m_data.SafeGetValue<bool>("IFGain"), this.m_infoBw.Value);
                this.m_AutoPowerRangingMop.IfTypeAuto = MiscEnums.IFAutomationType.Fast;
                this.m_AutoPowerRangingMop.PeakPower = DDUtil.ExtractDoubleVal(this.m_data, "RangeInDbm");
            }

            this.m_AutoPowerRangingMop.CentFreq = DDUtil.ExtractDoubleVal(this.m_data, "Center Frequency");

            BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults itemAutoRangeResults = this.m_AutoPowerRangingMop.Operate();
            // Kept in a field because SetupAttenParameters reads RFInputPowerRange from it later
            // in the same pass.
            this.m_AutoPowerRangingResults = itemAutoRangeResults;
            var autoCalcRangeParam = this.m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // The found peak power is written to the dictionary as the automatically calculated RF
            // input power range.
            autoCalcRangeParam.Value = itemAutoRangeResults.PeakPower;

            TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, itemAutoRangeResults.PeakPower);
        }

        /// <summary>
        /// Prepare and run the AutoFeGain operation
        /// </summary>
        protected void AutoFeGain()
        {
            if (this.m_AutoFeGainMop == null)
            {
                // Returns after the debug assert, leaving the gain, the preamp state and the
                // trigger settings unchanged.
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", this.m_AutoFeGainMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                this.m_AutoFeGainMop.CentFreq = this.m_centerFreq.Value;
                // Ranging always runs with IF gain low, whatever the "IFGain" setting is.
                this.m_AutoFeGainMop.IfGainHigh = false;
                this.m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(this.m_data, false);
                this.m_AutoFeGainMop.IfBw = this.m_infoBw.Value;
                this.m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
                // A fixed 5 ms IQ capture is used for the gain search.
                this.m_AutoFeGainMop.IqAcqTime = 5e-3;
            }

            m_AutoRangeResults = this.m_AutoFeGainMop.Operate();
            // The results go into the dictionary parameters; SetupAttenParameters later copies
            // m_FeGain onto the measurement.
            this.m_FeGain.Value = this.m_AutoRangeResults.FeGain;
            this.m_MPAdapterPreamp.Value = this.m_AutoRangeResults.MpaPreAmpState;

            // set the result hardware parameters into DD
            TriggerUtils.SetMacParameters(this.m_macMeas, this.m_data, this.m_AutoRangeResults.PeakPower);
        }

        /// <summary>
        /// Copies acquisition settings onto the measurement. It runs inside the caller's lock.
        /// </summary>
        private void SetAcqHandlerParameters()
        {
            this.m_macMeas.PreFilterEnable = PreFilterEnable.Disable;

            // IF gain on uses the platform's maximum IF gain in dB; off uses 0 dB.
            if (DDUtil.ExtractBoolVal(this.m_data, "IFGain") == true)
            {
                double maxIFGainDb = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                this.m_macMeas.IFGain = maxIFGainDb;
            }
            else
            {
                this.m_macMeas.IFGain = 0;
            }

            AssignOperationUtility.SetupCenterFrequency(this.m_macMeas, this.m_data["Center Frequency"] as IFrequencyParameter);

            double measlen = this.m_data.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength).Value;

            // This rounding is working around a bug.
            // It creates an error if LO feedthrough FFT length is not power of 2.
            measlen = Math.Round(measlen * 10000000.0) / 10000000.0;

            this.m_macMeas.AcquisitionTime = measlen;
            
            WLANRadioStandard macRadioStandard = (WLANRadioStandard)DDUtil.ExtractEnumVal(this.m_data, "WLANRadioStd");
            // The bandwidth is set in both branches. Only a 40 MHz or wideband path additionally
            // gets fast IF automation, an arbitrary sample rate and a flat-top channel filter.
            if (this.Is40MHzPathOrWBPathAvailable(this.m_data))
            {
                var pathSel = ((IDataObject)this.m_data.SafeGet<IEnumParameter>("IFPathSelection")).Value;

                this.m_macMeas.IFBW = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.InfoBw);
                this.m_macMeas.IFTypeAuto = MiscEnums.IFAutomationType.Fast;
                this.m_macMeas.ArbitrarySampleRate = true;
                this.m_macMeas.ChannelFilterShape = PhysicsEnums.ChannelFilterShapeEnum.FLATTOP;
            }
            else
            {
                this.m_macMeas.IFBW = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.InfoBw);
            }

            // ADCDither
            if (this.m_data.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                this.m_macMeas.ADCDither = AdcDither.ADCDitherOn;
            }
            else
            {
                this.m_macMeas.ADCDither = AdcDither.ADCDitherOff;
            }

            var iParam = this.m_data.SafeGet<IEnumParameter>("BBIQ I Range");
            var qParam = this.m_data.SafeGet<IEnumParameter>("BBIQ Q Range");
            // The enum values are cast straight across, so both enums must share numbering.
            this.m_macMeas.BbiqIRange = (BbiqGainRange)iParam.Value;
            this.m_macMeas.BbiqQRange = (BbiqGainRange)qParam.Value;
            //// Preselector
            this.m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(this.m_data, "Preselector Adjust");

            this.m_macMeas.FilterShape = (RBWType)(this.m_data.SafeGet<IEnumParameter>(NameStrings.FilterType)).Value;

            // Preselector use and both bypass states are derived from the dictionary by the
            // microwave path helpers.
            this.m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.m_data);

            this.m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.m_data);

            this.m_macMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(this.m_data);
            
            // Set LOMode value
            ILoMapping loMapping = this.m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", loMapping != null);
            var phaseNoiseOpt = this.m_data.SafeGet<IIntParameter>("Phase Noise Opt");
            // LO mode comes from the platform LO mapping table, keyed by the phase noise option
            // for swept-analyzer acquisition.
            this.m_macMeas.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(phaseNoiseOpt.Value, AcquisitionTech.Sa, 0.0, double.NaN, PNOMappingTable.LoMode));

            //// Enable physics source for demo
            SimulationType dataSourceType = (SimulationType)DDUtil.ExtractEnumVal(this.m_data, "DiagAcq_PhysicsSourceSimulationType");
            string dataLoaction = ((IParameter<string>)this.m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation)).Value;
            LocationType dataLocationType = (LocationType)DDUtil.ExtractEnumVal(this.m_data, "DiagAcq_PhysicsSourceLocationType");
            this.m_macMeas.DataSourceSimulationType = dataSourceType;
            this.m_macMeas.DataSourceLocation = dataLoaction;
            this.m_macMeas.DataSourceLocationType = dataLocationType;
            // The shared IQ engine, when present, receives the same simulation source as the
            // measurement so both acquire from the same data.
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = dataSourceType;
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = dataLoaction;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = dataLocationType;
            }
        }

        /// <summary>
        /// Copies attenuation, front-end gain, RF range, preamp and external attenuation onto the
        /// measurement; runs after SetAcqHandlerParameters under the same lock.
        /// </summary>
        private void SetupAttenParameters()
        {
            // Setup parameter
            this.m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Electrical Atten");
            this.m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(this.m_data, "Electrical Atten Bypass");
            this.m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Mechanical Atten");

            // m_FeGain may have just been updated by AutoFeGain during this pass.
            this.m_macMeas.FeGain = this.m_FeGain.Value;
            this.m_macMeas.FeGainMode = (ManualAutoOff)this.m_FeGainMode.Value;
            if (this.m_AutoPowerRangingResults.RFInputPowerRange != null)
            {
                this.m_macMeas.RFInputPowerRange = this.m_AutoPowerRangingResults.RFInputPowerRange;
            }

            if (this.m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                // With the internal preamp on, the high band maps to Enabled and any other band to
                // EnabledLow; with it off, the mode is Disabled.
                if ((PreampBand)(this.m_data.SafeGet("Internal Preamp Band") as IEnumParameter).Value == PreampBand.high)
                {
                    this.m_macMeas.PreAmpMode = PreAmpMode.Enabled;
                }
                else
                {
                    this.m_macMeas.PreAmpMode = PreAmpMode.EnabledLow;
                }
            }
            else
            {
                this.m_macMeas.PreAmpMode = PreAmpMode.Disabled;
            }

            // External gain becomes a negated attenuation: a gain of 10 gives ExternalAtten = -10.
            this.m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(this.m_data, false);
        }

        /// <summary>
        /// Maps the dictionary's WLAN standard onto the measurement's radio-standard enum and
        /// copies the OFDM demodulation settings.
        /// </summary>
        private void SetBebopParameters()
        {
            // invoke BeBop measurement after input a signal
            WLANRadioStandard wlanRadioStandard = (WLANRadioStandard)DDUtil.ExtractEnumVal(this.m_data, "WLANRadioStd");
            // For 802.11b it returns before any OFDM setting is written, so those fields keep
            // their earlier values.
            if (wlanRadioStandard == WLANRadioStandard.IEEE80211B)
            {
                return;
            }

            if (wlanRadioStandard == WLANRadioStandard.OFDM11GSpectrogram)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.OFDM11GSpect;
            }
            else if (wlanRadioStandard == WLANRadioStandard.OFDM11ADSpectrogram)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.OFDM11ADSpect;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11A || wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11G || wlanRadioStandard == WLANRadioStandard.IEEE80211P || wlanRadioStandard == WLANRadioStandard.IEEE80211P10MHZ)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.Ofdm11AGP;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11J)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.Ofdm11J;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11N || wlanRadioStandard == WLANRadioStandard.IEEE80211N5GHZ || wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11AN || wlanRadioStandard == WLANRadioStandard.IEEE80211OFDMG)
            {
                // A standard not listed in this chain keeps the measurement's previous RadioStd,
                // but the OFDM fields below are still written.
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.Ofdm11ANOr11GN;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211OFDM11N2x2)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.Ofdm11ANOr11GNMIMO;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AC)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.VhtAC;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211N5GHZ2x2)
            {
                // Maps to the same MIMO type as the 2.4 GHz 2x2 case.
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.Ofdm11ANOr11GNMIMO;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AH)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.AH11CM;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AAPREAC)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.OFDMAApreAC;
            }
            else if (wlanRadioStandard == WLANRadioStandard.OFDM11AAPRE11N)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.VhtAApre11N;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AD)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.AD11AvhtAvApre;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AX)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.HeAX;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211BE)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.EhtBE;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AF)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.AF11;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211AY || wlanRadioStandard == WLANRadioStandard.IEEE80211AYMIMO)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.EdmgAY;
            }
            else if (wlanRadioStandard == WLANRadioStandard.IEEE80211BN)
            {
                this.m_macMeas.RadioStd = SpectralFlatnessWlan.RadioStandType.UhrBN;
            }

            this.m_macMeas.OFDMFFTLength = DDUtil.ExtractIntVal(this.m_data, NameStrings.NFFT);
            this.m_macMeas.OFDMGuardIntervalSel = (int)DDUtil.ExtractEnumVal(this.m_data, NameStrings.GuardIntervalSel);
            this.m_macMeas.OFDMGuardIntervalLength = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.GuardIntervalDouble);

            SyncTraininType synctype = (SyncTraininType)DDUtil.ExtractEnumVal(this.m_data, NameStrings.SycnSequence);

            // A SHORT sync sequence gives 0; any other value gives 1.
            this.m_macMeas.OFDMSyncType = synctype == SyncTraininType.SHORT ? 0 : 1;
            this.m_macMeas.OFDMSymTimeAdj = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.TimeAdj);
            // Only INVert enables the mirrored spectrum; NORMal and any unlisted value give false.
            this.m_macMeas.OFDMMirrorFreq = ((MirrorSpectrum)DDUtil.ExtractEnumVal(this.m_data, NameStrings.MirrorSpectrum)) switch
            {
                MirrorSpectrum.NORMal => false,

                MirrorSpectrum.INVert => true,

                _ => false
            };
            this.m_macMeas.OFDMSubcarrierSpacing = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.SubcarrierSpacing);
            this.m_macMeas.OFDM11AXDataSubcarrierSpacing = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.HESubCarrierSpacing);
            this.m_macMeas.OFDM11AXHELtfMode = (int)DDUtil.ExtractEnumVal(this.m_data, "HeLtfSize");
            // HE-LTF mode 3 selects 2, mode 4 selects 0, and every other mode selects 1.
            if(this.m_macMeas.OFDM11AXHELtfMode == 3)
            {
                this.m_macMeas.OFDM11AXHELtfModeSel = 2;
            }
            else if(this.m_macMeas.OFDM11AXHELtfMode == 4)
            {
                this.m_macMeas.OFDM11AXHELtfModeSel = 0;
            }
            else
            {
                this.m_macMeas.OFDM11AXHELtfModeSel = 1;
            }
        }

        /// <summary>
        /// Returns true when the platform reports either a 40 MHz digital IF or a wideband digital
        /// IF. It reads the platform database stored in the dictionary under "PlatformDatabase",
        /// not m_platformDB.
        /// </summary>
        private bool Is40MHzPathOrWBPathAvailable(IDataDictionary data)
        {
            bool isAvailable = false;
            var platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            // A missing key unboxes null and throws; the try in SetMacParametersOnSetup catches
            // it, and the remaining setup steps are skipped.
            var dif40MAvailable = (bool)platformDB["DIFB40MAvailable"];
            var wbDifAvailable = (bool)platformDB["WBDIFAvailable"];

            if (!dif40MAvailable && !wbDifAvailable)
            {
                isAvailable = false;
            }
            else
            {
                isAvailable = true;
            }

            return isAvailable;
        }
    }
}
