/*
 * Copies the measurement settings held in an IDataDictionary into a RhoWcdmaMac before a WCDMA rho
 * demodulation run. SetMacOnSetup is the only public entry point. It pushes output values, checks
 * whether the base/mobile link changed, runs at most one input-ranging routine (or writes trigger
 * parameters directly), and then sets the input source, physics, demodulator and option parameters
 * in that order. The multiport constructor creates one ranging object according to platform
 * capability. Each ranging routine keeps its result in a field and hands the result's peak power
 * to TriggerUtils.SetMacParameters. m_IsBasePrevious carries the link choice from one call to the
 * next.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.DemodMeasUtil;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.Collections;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;

namespace BriroDor.Measurements.WcdmaRho
{
    using WcdmaTestModelEntry = BriroDor.MAC.WcdmaTestModelEntry;
	/// <summary>
	/// Parameters of MAC is set by this class.
	/// </summary>
	public class SetupMac
	{
		#region Constructors

        /// <summary>
        /// Constructor for non multiport adapter.
        /// </summary>
        /// <param name="macMeas">RhoWcdmaMac</param>
        /// <param name="data">IDataDictionary</param>
        /// <param name="parentApp">IIQCaptureApplication</param>
        public SetupMac(BriroDor.MAC.RhoWcdmaMac macMeas,
                     IDataDictionary data,
                     IIQCaptureApplication parentApp,
                        BriroDor.Measurements.TestModel.TestModelWcdma testModel)
        {
            // The non-multiport overload stores no sync engine, multiport preamp parameter,
            // ranging object or auto-calc attenuation parameters, so those fields keep their
            // default values.
            m_MacMeas = macMeas;
            m_data = data;
            // Here the platform table comes from SafeGet, while the multiport constructor reads it
            // through DDUtil.NullCheck.
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
            // The FE gain parameter objects are kept, not their values, so later reads see the
            // current setting. AutoFeGain writes its ranged gain back through m_FeGain.
            m_FeGain = (IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "FrontEnd Gain");
            m_FeGainMode = (IEnumParameter)DDUtil.NullCheck(data, "FrontEnd Gain Mode");

            // The test model is only used in SetupBebopParameters, where it builds the active-flag
            // and modulation-format vectors for the user-entry symbol boundary modes.
            m_TestModelWcdma = testModel; 

            m_ParentApplication = parentApp;

            CommonConstructor();
        }

        /// <summary>
        /// Constructor for multiport adapter.
        /// </summary>
        /// <param name="macMeas">RhoWcdmaMac</param>
        /// <param name="data">IDataDictionary</param>
        /// <param name="parentApp">IIQCaptureApplication</param>
        /// <param name="commonIQAcq">IMacSyncEngine</param>
        public SetupMac(BriroDor.MAC.RhoWcdmaMac macMeas,
                     IDataDictionary data,
                     IIQCaptureApplication parentApp,
                     IMacSyncEngine commonIQAcq,
                     BriroDor.Measurements.TestModel.TestModelWcdma testModel)
        {
            this.m_MacMeas = macMeas;
            this.m_data = data;

            this.m_Platform = (Hashtable)DDUtil.NullCheck(data, "PlatformDatabase");
            this.m_FeGain = (IRelativeAmplitudeParameter)DDUtil.NullCheck(data, "FrontEnd Gain");
            this.m_FeGainMode = (IEnumParameter)DDUtil.NullCheck(data, "FrontEnd Gain Mode");
            // AutoFeGain writes the ranged multiport adapter preamp state back through this
            // parameter.
            this.m_MPAdapterPreamp = (IBooleanParameter)DDUtil.NullCheck(data, "Multiport Adapter Preamp");

            m_TestModelWcdma = testModel; 

            this.m_ParentApplication = parentApp;

            this.m_CommonIQAcq = commonIQAcq;

            // Store some things we need for auto-attenuation in re-operate mode.
            this.m_isAutoRangingEnabled = data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // DoAutoAttenation writes its computed electrical and mechanical attenuation into
            // these two parameters.
            this.m_AutoCalcElecAtten = data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            this.m_AutoCalcMechAtten = data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            // At most one ranging object is created, chosen in this priority: auto FE gain, then
            // RF input power ranging, then the auto attenuator. The Auto branch of SetMacOnSetup
            // uses the same priority.
            if (this.m_CommonIQAcq != null)
            {
                if (IoUtils.AutoFeGainAvailable())
                {
                    this.m_AutoFeGainMop = new AutoFeGain(m_CommonIQAcq, data);
                }
                else
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        this.m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIQAcq, data);
                    }
                    else
                    {
                        this.m_AutoAttenMop = new AutoAttenuator(m_CommonIQAcq, data);
                        AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in WcdmaRhoMeas.", m_AutoAttenMop != null);
                    }
                }
            }
            else
            {
                // With no sync engine there is no ranging object, so the auto-ranging flag is
                // forced off. AutoPowerRanging later passes this flag into
                // AutoPowerRangingRequired.
                this.m_isAutoRangingEnabled.Value = false;
            }

            CommonConstructor();
        }

        /// <summary>
        /// Performs common work needed when constructing.
        /// </summary> 
        void CommonConstructor()
        {
        }
		#endregion // Constructors

		#region Public methods

        /// <summary>
        /// Sets up MAC on RESTART or RESUME.
        /// </summary>
        public void SetMacOnSetup()
        {
            // ChangeDeviceType, reached through CheckRadioDevice, runs before the ranging, input,
            // physics and demodulator settings below. All of those are therefore written after any
            // link change.
            InputOutputUtility.SetOutputValues(m_data, m_MacMeas);
            CheckRadioDevice();

            // When the hardware cannot set receiver frequency and power range, no ranging runs at
            // all. The else branch passes a fixed threshold instead.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // Do autoatten or autoFeGain if enabled.
                if ((ManualAutoOff)(Enum)m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    // With FE gain Off, the attenuator path is used. AutoAtten decides whether an
                    // attenuation search runs this time or only the trigger parameters are set.
                    AutoAtten();
                }
                else if ((ManualAutoOff)(Enum)m_FeGainMode.Value == ManualAutoOff.Manual)
                {
                    // Manual FE gain mode does no ranging. The overload threshold comes straight
                    // from the DetectedPeakPowerLevelRFBurstRel parameter, the same value
                    // AutoAtten and AutoPowerRanging use when they skip ranging.
                    double internalOverloadThreshax = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                    TriggerUtils.SetMacParameters(m_MacMeas, m_data, internalOverloadThreshax);
                }
                else  // Auto
                {
                    // Auto FE gain takes priority, matching the ranging object created by the
                    // constructor. Power ranging runs only when auto FE gain is not available.
                    if (IoUtils.RFInputPowerRangingAvailable && !IoUtils.AutoFeGainAvailable())
                    {
                        AutoPowerRanging();
                    }

                    // Each routine ends by setting the MAC trigger parameters. When neither
                    // availability check holds, this branch leaves them as they were.
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
            }
            else
            {
                // The fixed value -999 is passed as the overload threshold whenever ranging cannot
                // be configured on this hardware.
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, -999);
            }

            // AutoFeGain must run before SetPhysicsParameters, because the physics step copies
            // m_FeGain into the MAC after AutoFeGain has written the ranged gain into it.
            SetInputOutput();
            SetPhysicsParameters();
            SetupBebopParameters();
            SetOptionFeatures();
        }
        #endregion // Public methods

        #region Private methods
        private void SetOptionFeatures()
        {
            // The HSPA Plus flag is copied straight into the MAC on every setup, independent of
            // link direction.
            IBooleanParameter hspaEnableParam = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            m_MacMeas.EnableEHSPAFeatures = hspaEnableParam.Value;
        }

		/// <summary>
		/// Imports the configurations of radio, and resets the device and sets device type if necessary.
		/// </summary>
		private void CheckRadioDevice()
		{
			// The current link is compared with the one stored on the previous call. Only on a
			// change are the HSDPA flag and radio link written and ChangeDeviceType called.
			// Because m_IsBasePrevious starts true, the first call for a mobile (uplink) setup
			// triggers a device change, while the first base-station call does not.
			bool isBase = RhoCommon.IsBase( m_data );
			if ( !IsModeConsistent( isBase ) )
			{
				m_MacMeas.EnableHSDPAFeatures = RhoCommon.IsHsdpaEnabled( m_data );
				if ( isBase )
				{
					m_MacMeas.RadioLink = "WCDMADownlink";    // Downlink = Base
				}
				else
				{
					m_MacMeas.RadioLink = "WCDMAUplink";    // Uplink = Mobile
				}
				m_MacMeas.ChangeDeviceType();
			}
			// The stored link is updated after the comparison, so the next call compares against
			// this call's link.
			m_IsBasePrevious = isBase;
		}

        /// <summary>
        /// Determine if Noise Cal will be attempted (Auto Atten) this time through, and if so, do it.
        /// </summary>
        private void AutoAtten()
        {
            // All five inputs feed AttenParamFactory.AutoAttenRequired, and four of them also feed
            // GetAttenCombinationType. The final true argument marks the WCDMA rho case.
            IBooleanParameter ElecAttenAvailable = (IBooleanParameter)DDUtil.NullCheck(m_data, "ElecAttenuationAvailable");
            //this is used to decide whether or not to do autoatten calculation
            IBooleanParameter enforceAutoAtten = (IBooleanParameter)DDUtil.NullCheck(m_data, "_EnforceAutoAtten");
            IBooleanParameter electAttenState = (IBooleanParameter)DDUtil.NullCheck(m_data, "Electrical Atten State");
            IBooleanParameter preamp = (IBooleanParameter)DDUtil.NullCheck(m_data, "Internal Preamp");
            IEnumParameter preAdjustAtten = (IEnumParameter)DDUtil.NullCheck(m_data, "Pre-Adjust Atten");

            bool autoAttenDone = AttenParamFactory.AutoAttenRequired(m_Platform,
                                                                     ElecAttenAvailable.Value,
                                                                     electAttenState.Value,
                                                                     enforceAutoAtten.Value,
                                                                     (PreAdjustAttenMethod)preAdjustAtten.Value,
                                                                     preamp.Value,
                                                                     true);   // isWcdmaRho

            // autoAttenDone holds the result of AutoAttenRequired, meaning whether an attenuation
            // search is required now, not whether one has already run.
            if (autoAttenDone)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(ElecAttenAvailable.Value,
                                                                                             electAttenState.Value,
                                                                                             enforceAutoAtten.Value,
                                                                                             (PreAdjustAttenMethod)preAdjustAtten.Value);
                DoAutoAttenation(attCombType);

                // _EnforceAutoAtten is cleared only after DoAutoAttenation returns, because
                // DoAutoAttenation reads it to decide whether to store the computed attenuation. A
                // forced search therefore happens once until the flag is set again.
                enforceAutoAtten.Value = false;

                // The peak power measured by the attenuator search becomes the overload threshold
                // for the trigger setup.
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_attenAndMaxPower.PeakPower);
            }
            else  // Not doing AutoAtten
            {
                double internalOverloadThreshax = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, internalOverloadThreshax);
            }
        }

        /// <summary>
        /// Determine if auto power ranging will be attempted this time through, and if so, do it.
        /// </summary>
        private void AutoPowerRanging()
        {
            // The platform table is read again from the dictionary here instead of using
            // m_Platform.
            Hashtable platform = m_data.SafeGet<Hashtable>("PlatformDatabase");

            //this is used to decide whether or not to do autoatten calculation
            IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            // The decision uses the enforce flag, the pre-adjust method and the auto-ranging flag.
            // The multiport constructor forces that flag false when no sync engine was given.
            bool autoPowerRangingDone = AttenParamFactory.AutoPowerRangingRequired(platform,
                                                                        enforceAutoAtten.Value,
                                                                        (PreAdjustAttenMethod)preAdjustAtten.Value,
                                                                        this.m_isAutoRangingEnabled.Value);

            if (autoPowerRangingDone)
            {
                DoPowerRanging();

                // Clearing the enforce flag after ranging means a forced ranging runs once per
                // request.
                enforceAutoAtten.Value = false;

                // The peak power found by ranging, also stored in AutoCalcRFInputPowerRange by
                // DoPowerRanging, becomes the overload threshold.
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_autoPowerRangingResults.PeakPower);
            }
            else  // Not doing AutoAtten
            {
                // This is the same DetectedPeakPowerLevelRFBurstRel value the other paths read,
                // here fetched with SafeGetValue instead of through the parameter object.
                double internalOverloadThreshax = m_data.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
                TriggerUtils.SetMacParameters(m_MacMeas, m_data, internalOverloadThreshax);
            }

        }

        private void AutoFeGain()
        {
            // The FE gain object exists only when the multiport constructor had a sync engine and
            // auto FE gain was available. Otherwise this debug-asserts and returns without
            // touching the MAC trigger parameters.
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
                return;
            }

            // Dictionary inputs are read while holding DataObject.SyncRoot, so other code holding
            // that lock cannot change them midway through the read.
            lock (DataObject.SyncRoot)
            {
                //Input Setting
                m_AutoFeGainMop.CentFreq = DDUtil.ExtractDoubleVal(this.m_data, "Center Frequency");
                m_AutoFeGainMop.IfGainHigh = DDUtil.ExtractBoolVal(this.m_data, "IFGain");
                m_AutoFeGainMop.InfoBw = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.IfBw);
                m_AutoFeGainMop.AmplitudeAdjustment = this.GetExtGainValue();
            }

                //Measurement Param
                m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
                // The acquisition settings are fixed: IQ pairs, a 25 MHz IF bandwidth and a 1 ms
                // capture. These are the same values DoAutoAttenation uses.
                m_AutoFeGainMop.IfBw = 25.0e6;
                m_AutoFeGainMop.IqAcqTime = 1.0e-3;

                // Operate runs the ranging outside the lock. Its result is kept in
                // m_AutoRangeResults, and its gain, preamp state and peak power are then pushed
                // out below.
                m_AutoRangeResults = m_AutoFeGainMop.Operate();
                bool success = m_AutoRangeResults.RangeSuccess;

                // Writing the ranged gain into the FE Gain parameter is how it reaches the MAC:
                // SetPhysicsParameters later copies m_FeGain.Value into m_MacMeas.FeGain.
                this.m_FeGain.Value = m_AutoRangeResults.FeGain;
            this.m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_AutoRangeResults.PeakPower);
        }

        /// <summary>
        /// Add the input setup described below
        ///(1) type of source : Baseband IQ input / Capture buffer
        ///In case of (1), it needs MAC to get IQ data from the receiver device, specifying START and SIZE.
        ///In case of (2), it needs MAC to get recorded acquisition data from capture buffer, specifying START
        ///                and SIZE.
        /// </summary>
        private void SetInputOutput()
        {
            // The UI data source is mapped to the MAC enum by GetDataSourceTypeValue. Any value
            // other than baseband IQ input maps to capture buffer.
            DataSourceSoapp dataSourceFromUi = (DataSourceSoapp)DDUtil.ExtractEnumVal(this.m_data, "DataSource");

            this.m_MacMeas.DataSource = GetDataSourceTypeValue(dataSourceFromUi);

            if (dataSourceFromUi == DataSourceSoapp.CaptureBuffer)
            {
                // The capture buffer and sampling rate are set only when both the buffer and its
                // SampleInterval entry exist. Otherwise the MAC keeps its previous values.
                if ((m_ParentApplication.CaptureBuffer != null) &&
                    (m_ParentApplication.IQDataTable["SampleInterval"] != null))
                {
                    this.m_MacMeas.CaptureBuffer = m_ParentApplication.CaptureBuffer;
                    double sampleInterval = (double)m_ParentApplication.IQDataTable["SampleInterval"];
                    // The sampling frequency is the reciprocal of the sample interval, for example
                    // 1e-8 s gives 1e8 Hz (100 MHz).
                    this.m_MacMeas.SamplingFrequency = 1.0 / sampleInterval;
                }
            }

            IIntParameter captureBufferOffset = m_data.SafeGet<IIntParameter>("Capture Buffer Offset");
            // The capture buffer offset is copied for every data source, not only for
            // capture-buffer input.
            this.m_MacMeas.CaptureBufferOffset = captureBufferOffset.Value;
        }

        /// <summary>
        /// Setup Physics parameters
        /// </summary>
        private void SetPhysicsParameters() 
        {
            // IF automation type, pre-filter, IF bandwidth and Gaussian filter shape are set
            // first. The pre-filter bandwidth is fixed at 10 MHz with the pre-filter itself turned
            // off.
            this.m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, false);

            this.m_MacMeas.PreFilterBW = 10.0e6;
            this.m_MacMeas.PreFilterEnable = PreFilterEnable.Off;  // Was PreFilterEnable.Auto, now adjusted inside wcdmaDemod
            this.m_MacMeas.IFBW = DDUtil.ExtractDoubleVal(this.m_data, NameStrings.IfBw);
            this.m_MacMeas.FilterShape = RBWType.Gaussian;

            // When the IFGain flag is on, the MAC IF gain takes the platform's MaxIfGainInDb.
            // Otherwise it is 0 dB.
            if (DDUtil.ExtractBoolVal(this.m_data, "IFGain"))
            {
		        double ifGain = this.m_Platform.SafeGet<double>("MaxIfGainInDb");
                this.m_MacMeas.IFGain = ifGain;
            }
            else
            {
                this.m_MacMeas.IFGain = 0.0;
            }

            IFrequencyParameter centralFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            AssignOperationUtility.SetupCenterFrequency(this.m_MacMeas, centralFrequency);

            this.m_MacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Electrical Atten");
            this.m_MacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(this.m_data, "Electrical Atten Bypass");
            this.m_MacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(this.m_data, "Mechanical Atten");
            this.m_MacMeas.Preamp = DDUtil.ExtractBoolVal(this.m_data, "Internal Preamp");
            this.m_MacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(this.m_data, "Preselector Adjust");

            //External gain is added upto physics and corrected downto bursts.
            double pad = this.GetExtGainValue();
            // External gain enters the MAC as negative attenuation, for example a 10 dB external
            // gain gives ExternalAtten -10.
            this.m_MacMeas.ExternalAtten = -pad;

            // For Rho Meas, preselector bypass is always used. So use MicrowavePathStateUtility here. 
            this.m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            this.m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            IEnumParameter bbiqIGainRange = m_data.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter bbiqQGainRange = m_data.SafeGet<IEnumParameter>("BBIQ Q Range");

            this.m_MacMeas.BbiqIRange = (BbiqGainRange)bbiqIGainRange.Value;
            this.m_MacMeas.BbiqQRange = (BbiqGainRange)bbiqQGainRange.Value;
            this.m_MacMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(m_data,
                                                                       PhaseNoiseOpt.PhaseNoiseOptOff );

            // This copies the FE gain parameter, which AutoFeGain may have just updated earlier in
            // the same SetMacOnSetup call.
            this.m_MacMeas.FeGain = this.m_FeGain.Value;
            this.m_MacMeas.FeGainMode = (ManualAutoOff)(Enum)this.m_FeGainMode.Value;

            MEqualizerModeType mEqualizerMode = (MEqualizerModeType)m_data.SafeGet<IEnumParameter>("MEqualizer Mode").Value;
            // Enabled turns on only the equalizer. EnabledMirrorSpectrum turns on both the
            // equalizer and mirror spectrum. Any other mode turns both off.
            m_MacMeas.EqualizerOn = (mEqualizerMode == MEqualizerModeType.Enabled || mEqualizerMode == MEqualizerModeType.EnabledMirrorSpectrum);
            m_MacMeas.MirrorSpectrumOn = (mEqualizerMode == MEqualizerModeType.EnabledMirrorSpectrum);
        }

        /// <summary>
        /// Setup Bebop Parameters
        /// </summary>
        private void SetupBebopParameters()
        {
            // Link
            bool isBase = RhoCommon.IsBase(m_data);
            bool isHsdpaEnabled = RhoCommon.IsHsdpaEnabled(m_data);

            // The HSDPA flag and radio link are written here on every call. CheckRadioDevice
            // writes them only when the link changes, just before ChangeDeviceType.
            m_MacMeas.EnableHSDPAFeatures = isHsdpaEnabled;
            
            if (isBase)
            {
                m_MacMeas.RadioLink = "WCDMADownlink";    // Base = Downlink
            }
            else
            {
                m_MacMeas.RadioLink = "WCDMAUplink";    // Mobile = Uplink
            }

            // Mode
            BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs syncTypeMs = (BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_data, "Sync Type for MS");

            // PRACH preamble EVM forces a single slot and the PrachPreambleEVM flow mode.
            // Otherwise the slot count comes from RhoCommon and the normal demod flow is used.
            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_MacMeas.TotalNumSlots = RhoCommon.GetTotalNumSlots(m_data);
            }
            else
            {
                m_MacMeas.TotalNumSlots = 1;
            }

            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_MacMeas.DemodFlowMode = (RhoWcdmaMac.DemodFlowModeType)RhoWcdmaMac.DemodFlowModeType.Normal; // For normal demod
            }
            else
            {
                m_MacMeas.DemodFlowMode = (RhoWcdmaMac.DemodFlowModeType)RhoWcdmaMac.DemodFlowModeType.PrachPreambleEVM; // For SVC only
            }

            // fixed by the FDD spec
            if (isBase)
            {
                m_MacMeas.CodeLevelForPkCDE = 8;    // 0 - 7 (dpch monitoring)
            }
            else
            {
                m_MacMeas.CodeLevelForPkCDE = 2;
            }

            // The chip rate parameter is narrowed to float for the MAC.
            m_MacMeas.SignalChipRate = (float)(DDUtil.ExtractDoubleVal(m_data, "Chip Rate"));

            // spectrum inversion
            BriroDor.Measurements.WcdmaEnums.SpectrumType specInversion = (BriroDor.Measurements.WcdmaEnums.SpectrumType)DDUtil.ExtractEnumVal(m_data, "Spectrum Inversion");
            m_MacMeas.SpectralInversion = (specInversion == SpectrumType.INVERT);
            // Spectral inversion follows the Spectrum Inversion parameter, while
            // SyncWithInvertedSCH is always set true.
            m_MacMeas.SyncWithInvertedSCH = true;

            // multi channel estimator
            m_MacMeas.UseMultiChannelEstimator = DDUtil.ExtractBoolVal(m_data, "Multi Channel Estimator");

            // multi channel timing compansation
            BriroDor.Measurements.WcdmaEnums.TimingEstimationType timingEstimationType = (BriroDor.Measurements.WcdmaEnums.TimingEstimationType)DDUtil.ExtractEnumVal(m_data, "Timing Estimation");
            // Multi-channel timing compensation is enabled only when Timing Estimation is CHANNEL.
            m_MacMeas.EnableMultiChannelTimingCompensation = (timingEstimationType == TimingEstimationType.CHANNEL);

            // consider I/Q offset in EVM result
            m_MacMeas.EvmIncludingIQOffset = DDUtil.ExtractBoolVal(m_data, "EVM Result I/Q Offset Limit");

            // MultiCarrierFilter
            m_MacMeas.MultiCarrierFilter = true;

            //----------------------------------------
            // Measurement Offset
            //----------------------------------------
            int measurementOffsetInSlots = DDUtil.ExtractIntVal(m_data, "Meas Offset");
            // The analysis length is fixed at one slot starting at the Meas Offset slot. An offset
            // of 3, for example, gives interval 1 and offset 3.
            int measurementLengthInSlots = 1;

            m_MacMeas.DemodAnalysisPCGInterval = measurementLengthInSlots;
            m_MacMeas.DemodAnalysisPCGOffset = measurementOffsetInSlots;

            // Max spreading factor
            int maxSpreadingCodeLevel = MaxSpreadingCodeLevel(isBase);
            // The maximum code level is 9 for base and 8 for mobile (see MaxSpreadingCodeLevel).
            // The minimum from RhoCommon depends on link and HSDPA, and only the current link's
            // minimum field is written.
            m_MacMeas.MaximumCodeLevel = maxSpreadingCodeLevel;

            int minSpreadingCodeLevel = RhoCommon.MinSpreadingCodeLevel(isBase, isHsdpaEnabled);

            if (isBase)
            {
                m_MacMeas.MinimumCodeLevelDownlink = minSpreadingCodeLevel;    // Can use DPCCH in DL for HSPA (SF4)
            }
            else
            {
                m_MacMeas.MinimumCodeLevelUplink = minSpreadingCodeLevel;
            }

            // Synch Type
            if (isBase)
            {
                DemodSyncTypeBs syncTypeBs = (DemodSyncTypeBs)DDUtil.ExtractEnumVal(m_data, "Sync Type for BTS");

                // SttdMode is true only for STTD sync. SyncTypeIdForMacDownlink maps STTD to the
                // same CPICH A2 mode as CPICH_A2.
                if (syncTypeBs == DemodSyncTypeBs.STTD)
                {
                    m_MacMeas.SttdMode = true;
                }
                else
                {
                    m_MacMeas.SttdMode = false;
                }

                NextBopSyncModeDownlinkType syncMode = SyncTypeIdForMacDownlink(syncTypeBs);

                m_MacMeas.SyncModeSelectionDownlink = (int)syncMode;

                // The fine timing flag is taken from the dictionary only for the two CPICH sync
                // modes and is forced off for every other downlink mode.
                if (syncMode == NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkCpichA1 ||
                    syncMode == NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkCpichA2)
                {
                    IBooleanParameter fineTimingFlg = m_data.SafeGet<IBooleanParameter>("fineTimingFlag");
                    m_MacMeas.FineTimingFlag = fineTimingFlg.Value;
                }
                else
                {
                    m_MacMeas.FineTimingFlag = false;
                }

                IEnumParameter syncConfigIndex = m_data.SafeGet<IEnumParameter>("syncConfig");
                m_MacMeas.SyncConfig = (int)(object)syncConfigIndex.Value;

                // Symbol-based sync needs a code: the code level is derived from the
                // synchronization symbol rate by WcdmaCommonUtil.GetCodeLevel, and the code number
                // is used as-is.
                if (syncTypeBs == DemodSyncTypeBs.SYMBOL_BASED)
                {
                    int scrhmSyncCodeSf = WcdmaCommonUtil.GetCodeLevel( DDUtil.ExtractIntVal(m_data, "Synchronization Symbol Rate") );
                    int scrhmSyncCodeIndex = DDUtil.ExtractIntVal(m_data, "Synchronization Code Number");

                    m_MacMeas.SymbolBasedSyncCodeLevel = scrhmSyncCodeSf;
                    m_MacMeas.SymbolBasedSyncCodeIndex = scrhmSyncCodeIndex;
                }
            }
            else
            {
                NextBopSyncModeUplinkType syncMode = SyncTypeIdForMacUplink(syncTypeMs);

                m_MacMeas.SyncModeSelectionUplink = (int)syncMode;

                // E-DPCCH sync uses a fixed code level of 8 and code index 1 rather than
                // dictionary values.
                if (syncTypeMs == DemodSyncTypeMs.EDPCCH)
                {
                    int scrhmSyncCodeSf = 8;
                    int scrhmSyncCodeIndex = 1;
                    m_MacMeas.SymbolBasedSyncCodeLevel = scrhmSyncCodeSf;
                    m_MacMeas.SymbolBasedSyncCodeIndex = scrhmSyncCodeIndex;
                }

                m_MacMeas.FineTimingFlag = false;

                // Both PRACH message and PRACH preamble sync set the preamble signature. A value
                // of 16 means Auto (see GetPrachPreambleSignature).
                if (syncTypeMs == DemodSyncTypeMs.PRACH_MESSAGE ||
                    syncTypeMs == DemodSyncTypeMs.PRACH_PREAMBLE)
                {
                    m_MacMeas.PreambleSignature = GetPrachPreambleSignature();
                }

				m_MacMeas.SttdMode = false;
            }

            bool syncStartSlotState = DDUtil.ExtractBoolVal(m_data, "Sync Start Slot State");
            // Desired-slot analysis is used only when Sync Start Slot State is on, and
            // DesiredSlotIndex is written only in that case. PRACH preamble sync resets the index
            // to 0.
            if (syncTypeMs != DemodSyncTypeMs.PRACH_PREAMBLE)
            {
                BriroDor.MAC.WcdmaDemodCommon.AnalysisModeEnum analysisMode = syncStartSlotState ? AnalysisModeEnum.DESIRED_SLOT_ANALYSIS : AnalysisModeEnum.STANDARD_ANALYSIS;
                m_MacMeas.AnalysisMode = (int)analysisMode;
                if (syncStartSlotState)
                {
                    m_MacMeas.DesiredSlotIndex = DDUtil.ExtractIntVal(m_data, "Sync Start Slot");
                }
            }
            else     // PRACH Preamble mode always uses Standard Analysis
            {
                m_MacMeas.AnalysisMode = (int)AnalysisModeEnum.STANDARD_ANALYSIS;
                m_MacMeas.DesiredSlotIndex = 0;
            }

            // RRC Filter in UL measurements. Always enabled for DL.
            m_MacMeas.SkipRxFilter = !DDUtil.ExtractBoolVal(m_data, "RRC Filter");

            m_MacMeas.Alpha = (float)(DDUtil.ExtractDoubleVal(this.m_data, "Alpha"));

            if (isBase)	// Downlink
            {
                // The downlink scrambling code number is type × 8192 + primary code × 16 + offset.
                // For example, type 1, primary 2 and offset 3 give 8192 + 32 + 3 = 8227.
                int sCode = (int)DDUtil.ExtractEnumVal(m_data, "Scramble Code Type") * 8192 +          // scramble code group
                            DDUtil.ExtractIntVal(m_data, "Primary Scramble Code") * 16 +           	// scramble code index
                            DDUtil.ExtractIntVal(m_data, "Scramble Code Offset");

                m_MacMeas.DownlinkPrimaryScramblingCodeNumber = sCode;

                // Auto-detection of the primary scrambling code is requested only for downlink.
                // Uplink instead sets the long scrambling code number directly.
                m_MacMeas.ScramblerAutoDetectionFlag = m_data.SafeGet<IBooleanParameter>("Primary Scramble Code Auto").Value;
            }
            else   // Uplink
            {
                m_MacMeas.UplinkLongScramblingCodeNumber = DDUtil.ExtractIntVal(this.m_data, "Scramble Code");
            }

            if (!isBase)	// Uplink
            {
                // The uplink slot format is passed as text. GetSlotFormatInText throws when DPCCH
                // sync has a slot format it does not list.
                m_MacMeas.SyncSlotFormat = GetSlotFormatInText();
                if ((DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_data, "Sync Type for MS") == DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    m_MacMeas.PreambleSignature = GetPrachPreambleSignature();
                }
            }

            if (isBase)
            {
                // SuppressSCHFlag is written only for base station setups. Mobile setups leave
                // whatever value the MAC already holds.
                m_MacMeas.SuppressSCHFlag = true;   // Demodulator will ignore SCH
            }

            // Symblo Boundary MS
            if (isBase)
            {
                TestModelWcdmaBsType tmWcdmaBs = (TestModelWcdmaBsType)DDUtil.ExtractEnumVal(this.m_data, "Symbol Boundary BTS");
                // The symbol boundary selects how the MAC finds active channels. Auto uses
                // automatic or threshold detection with modulation format ID off. Custom and the
                // standard test models supply user-entry vectors from the test model, built for
                // the minimum code level computed above.
                if (tmWcdmaBs == TestModelWcdmaBsType.Auto)
                {
                    m_MacMeas.TestModelId = 0;    // testmodel is "None" by 3GPP/FDD testmodel
                    if (DDUtil.ExtractBoolVal(this.m_data, "Active Set Threshold Auto"))
                    {
                        m_MacMeas.ActiveIDMode = (int)ActiveIDMode.Auto;
                    }
                    else
                    {
                        m_MacMeas.ActiveIDMode = (int)ActiveIDMode.Threshold;
                        m_MacMeas.ActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(this.m_data, "Active Set Threshold");
                    }

                    m_MacMeas.ModFormatIDMode = (int)ModFormatIDMode.Off;
                }
                else if( tmWcdmaBs == TestModelWcdmaBsType.Custom)
                {
                    m_MacMeas.ActiveIDMode = (int)ActiveIDMode.UserEntry;
                    m_MacMeas.TestModelId = 0; //TestModelWCDMA

                    // Custom uses TestModelId 0 and the custom vectors, built with true for
                    // downlink.
                    m_MacMeas.ActiveFlagUserEntryV = m_TestModelWcdma.GetCustomActiveFlagUserEntryV( true, minSpreadingCodeLevel );
                    // Modulation Format ID
                    m_MacMeas.ModFormatIDMode = (int)ModFormatIDMode.UserEntry;
                    m_MacMeas.ModFormatUserEntryV = m_TestModelWcdma.GetCustomModFormatUserEntryV( true, minSpreadingCodeLevel );
                }
                else
                {
                    m_MacMeas.ActiveIDMode = (int)ActiveIDMode.UserEntry;
                    // Standard test models get their 3GPP test model ID from GetSymbolBoundary and
                    // the matching standard vectors.
                    m_MacMeas.TestModelId = GetSymbolBoundary(isBase);

                    m_MacMeas.ActiveFlagUserEntryV = m_TestModelWcdma.GetStandardActiveFlagUserEntryV( tmWcdmaBs, minSpreadingCodeLevel );

                    // Modulation Format ID
                    m_MacMeas.ModFormatIDMode = (int)ModFormatIDMode.UserEntry;
                    m_MacMeas.ModFormatUserEntryV = 
                        m_TestModelWcdma.GetStandardModFormatUserEntryV(tmWcdmaBs, minSpreadingCodeLevel);
                }
            }
            else    // MS
            {
                TestModelWcdmaMsType tmWcdmaMs = (TestModelWcdmaMsType)DDUtil.ExtractEnumVal(this.m_data, "Symbol Boundary MS");

                // Mobile Auto mirrors the base Auto case. Any other mobile symbol boundary uses
                // the custom uplink vectors (false argument) with TestModelId 0.
                if (tmWcdmaMs == TestModelWcdmaMsType.Auto)
                {
                    m_MacMeas.TestModelId = 0;    // testmodel is "None" by 3GPP/FDD testmodel
                    if (DDUtil.ExtractBoolVal(this.m_data, "Active Set Threshold Auto"))
                    {
                        m_MacMeas.ActiveIDMode = (int)ActiveIDMode.Auto;
                    }
                    else
                    {
                        m_MacMeas.ActiveIDMode = (int)ActiveIDMode.Threshold;
                        m_MacMeas.ActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(this.m_data, "Active Set Threshold");
                    }
                }
                else
                {
                    m_MacMeas.ActiveIDMode = (int)ActiveIDMode.UserEntry;
                    m_MacMeas.TestModelId = 0; //TestModelWCDMA

                    m_MacMeas.ActiveFlagUserEntryV = m_TestModelWcdma.GetCustomActiveFlagUserEntryV(false, minSpreadingCodeLevel);
                }

                m_MacMeas.ModFormatIDMode = (int)ModFormatIDMode.Off;   // Uplink always uses Automatic
            }

            // DTX/burst detection maps to 1 or 0. Base station sets the power and IorQ burst
            // fields, while mobile sets only the HS-DPCCH burst field.
            bool dtxBurstDetect = DDUtil.ExtractBoolVal(this.m_data, "DTX/Burst Detect");
            if (RhoCommon.IsBase(m_data))
            {
                if (dtxBurstDetect)
                {
                    m_MacMeas.PowerBurst = 1;
                    m_MacMeas.IorQBurst = 1;
                }
                else
                {
                    m_MacMeas.PowerBurst = 0;
                    m_MacMeas.IorQBurst = 0;
                }
            }
            else
            {
                if (dtxBurstDetect)
                {
                    m_MacMeas.HSDPCCHBurst = 1;
                }
                else
                {
                    m_MacMeas.HSDPCCHBurst = 0;
                }
            }

            // Slot-by-slot frequency compensation stays enabled only for a mobile without HSDPA.
            // Base station, and mobile with HSDPA, disable it.
            if (isBase)
            {
                m_MacMeas.DisableSlotBySlotFreqCompen = true;
            }
            else if (isHsdpaEnabled)
            {
                m_MacMeas.DisableSlotBySlotFreqCompen = true;
            }
            else
            {
                m_MacMeas.DisableSlotBySlotFreqCompen = false;
            }

            // SCH projection runs only for downlink.
            m_MacMeas.RunSCHProjection = isBase;

            if (!isBase)   // Mobile (Uplink)
            {
                // Uplink only: the Exclude transient setting makes the MAC compute EVM without the
                // slot head and tail.
                bool calculateEvmWithoutHeadAndTail = ((TransientType)DDUtil.ExtractEnumVal(m_data, "Transient Period Exclude") == TransientType.Exclude);
                m_MacMeas.CalculateEVMWithoutHeadAndTail = calculateEvmWithoutHeadAndTail;
            }
            // Frequency Tolerance Range for pre frequency estimation
            if (!isBase)	// For Mobile (Uplink)
            {
                FrequencyToleranceRangeType prefqEstOn = (FrequencyToleranceRangeType)DDUtil.ExtractEnumVal(this.m_data, "Frequency Error Tolerance Range");
				// Uplink only: the WIDE frequency error tolerance turns on pre-frequency
				// estimation.
				bool doPreFrequencyEstimationFlag = (prefqEstOn == FrequencyToleranceRangeType.WIDE);

                m_MacMeas.DoPreFrequencyEstimationFlag = doPreFrequencyEstimationFlag;
            }

            // MICH for PCCPCH_MICH_CPICH use case
            m_MacMeas.MichCodeEnable = DDUtil.ExtractBoolVal(m_data, "MICH Code Number State");
            m_MacMeas.MichCodeIndex = DDUtil.ExtractIntVal(m_data, "MICH Code Number");

            // S-CCPCH
            int scrhmCodeSf = WcdmaCommonUtil.GetCodeLevel( DDUtil.ExtractIntVal(m_data, "S-CCPCH Sync Symbol Rate") );
            int scrhmCodeIndex = DDUtil.ExtractIntVal(m_data, "S-CCPCH Sync Code Number");

            // The S-CCPCH code level is derived from its symbol rate the same way as the
            // symbol-based sync code above.
            m_MacMeas.SCCPCHCodeLevel = scrhmCodeSf;
            m_MacMeas.SCCPCHCodeIndex = scrhmCodeIndex;

            // IQ impairment estimation should be always enabled for WCDMA demodulator
            m_MacMeas.EstimateIQImpairments = true;

            // Specific parameters of IQ impairment for WCDMA demodulator
            m_MacMeas.CompensateIQImpairments = m_data.SafeGet<IBooleanParameter>("EVM Min by IQ Imbalance").Value;
            // IQ impairment estimation is always on. Compensation and receiver mode follow the two
            // IQ imbalance parameters.
            m_MacMeas.ReceiverMode = m_data.SafeGet<IBooleanParameter>("IQ Imbalance Freq Comp").Value;
        }

        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            // values in macCaptureBuffer.h
            int value;

            // Only BasebandIQInput maps to the baseband source. CaptureBuffer and any other UI
            // value map to the capture buffer source.
            switch (dataSourceUi)
            {
                case DataSourceSoapp.BasebandIQInput:
                    value = (int)CaptureBufferEnums.DataSourceType.DataSource_BasebandIQInput;
                    break;
                case DataSourceSoapp.CaptureBuffer:
                    value = (int)CaptureBufferEnums.DataSourceType.DataSource_CaptureBuffer;
                    break;
                default:
                    value = (int)CaptureBufferEnums.DataSourceType.DataSource_CaptureBuffer;
                    break;
            }

            return (CaptureBufferEnums.DataSourceType)value;
        }

        /// <summary>
        /// Execute automatic attenuation so initial input power level is appropriate.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
			// Dictionary inputs are read under the lock. The fixed search settings are set and
			// Operate runs outside it, and the result is written back under the lock again, so the
			// acquisition does not hold the lock.
			lock ( DataObject.SyncRoot )
            {
                // Input Setting
                this.m_AutoAttenMop.CentFreq = DDUtil.ExtractDoubleVal( this.m_data, "Center Frequency" );
                this.m_AutoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal( this.m_data, "Mechanical Atten" );
                this.m_AutoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal( this.m_data, "IFGain" );
                this.m_AutoAttenMop.InfoBw = DDUtil.ExtractDoubleVal( this.m_data, NameStrings.IfBw );
                this.m_AutoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal( this.m_data, "Peak To Mean Ratio For Standard" );
                this.m_AutoAttenMop.AmplitudeAdjustment = this.GetExtGainValue();
            }

            // Measurement Param
            this.m_AutoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            // The search uses average power, a 25 MHz IF bandwidth and a 1 ms IQ capture, with
            // dithering and partial calculation off and a measured peak-to-mean ratio.
            this.m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
            this.m_AutoAttenMop.IfBw = 25.0e6;
            this.m_AutoAttenMop.IqAcqTime = 1.0e-3;
            this.m_AutoAttenMop.AttenCombination = attCombType;
            this.m_AutoAttenMop.IsDitherOn = false;
            this.m_AutoAttenMop.IsPartialCalc = false;
            this.m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;

            // The search result is kept in m_attenAndMaxPower, which AutoAtten reads for the peak
            // power after this method returns.
            this.m_attenAndMaxPower = this.m_AutoAttenMop.Operate();


            lock ( DataObject.SyncRoot )
            {
                // Adjust Atten
                PreAdjustAttenMethod preAdjustAttenMethod = (PreAdjustAttenMethod)DDUtil.ExtractEnumVal(this.m_data, "Pre-Adjust Atten");
                bool foundOverload = DDUtil.ExtractBoolVal(this.m_data, "_EnforceAutoAtten");

                // check result and set atten values
                // if preAdjAtten method is "no atten" - leave atten unchanged
                if (!(preAdjustAttenMethod.Equals(PreAdjustAttenMethod.No)) | foundOverload)
                {
                    this.m_AutoCalcElecAtten.Value = this.m_attenAndMaxPower.EAttenValue;
                    this.m_AutoCalcMechAtten.Value = this.m_attenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// Execute automatic power ranging so initial input power level is appropriate.
        /// </summary>
        private void DoPowerRanging()
        {
			// Power ranging is configured for WCDMA with center frequency, IF gain and IF
			// bandwidth, a 10 ms acquisition, and a starting peak power taken from RangeInDbm.
			lock ( DataObject.SyncRoot )
			{
				//Setup
				this.m_autoPowerRangingMop.GeneralSetup(MeasMode.WCDMA,
														this.m_data.SafeGetValue<double>("Center Frequency"),
														this.m_data.SafeGetValue<bool>("IFGain"),
														this.m_data.SafeGetValue<double>(NameStrings.IfBw));

				this.m_autoPowerRangingMop.AcquisitionTime = 10.0e-3;
				this.m_autoPowerRangingMop.PeakPower = this.m_data.SafeGetValue<double>("RangeInDbm");
			}

            // The instrument state is ready. We can now call Operate():
            this.m_autoPowerRangingResults = this.m_autoPowerRangingMop.Operate();

            IDoubleParameter autoCalclRFInputPwrRange = this.m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // The ranged peak power is written to AutoCalcRFInputPowerRange and kept in
            // m_autoPowerRangingResults, which AutoPowerRanging uses for the trigger threshold.
            autoCalclRFInputPwrRange.Value = this.m_autoPowerRangingResults.PeakPower;
        }

        /// <summary>
        /// Get Ext Gain value depend on ext gain target
        /// </summary>
        /// <returns>Ext Gain value</returns>
        private double GetExtGainValue()
        {
            double extGain = 0;
            // The parameters are fetched with the indexer and as, so an entry of the wrong type
            // becomes null and contributes nothing.
            IEnumParameter extGainValueSelection = this.m_data["ExternalGainValueSelection"] as IEnumParameter;
            IRelativeAmplitudeParameter extGainMsDb = this.m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            IRelativeAmplitudeParameter extGainBtsDb = this.m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            IRelativeAmplitudeParameter extGainPreampDb = this.m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;

            // PreampIn selects the preamp gain, BaseStationOut selects the BTS gain, and every
            // other selection uses the MS gain. With no selection, or the chosen gain parameter
            // null, the result is 0. For example, BaseStationOut with ExtGainBtsDb at 20 returns
            // 20.
            if (extGainValueSelection != null)
            {
                if ((ExtGain)extGainValueSelection.Value == ExtGain.PreampIn)
                {
                    if (extGainPreampDb != null)
                        extGain = extGainPreampDb.Value;
                }
                else if ((ExtGain)extGainValueSelection.Value == ExtGain.BaseStationOut)
                {
                    if (extGainBtsDb != null)
                        extGain = extGainBtsDb.Value;
                }
                else
                {
                    if (extGainMsDb != null)
                        extGain = extGainMsDb.Value;
                }
            }

            return extGain;
        }           

        /// <summary>
        /// LINK sent/for demod changed from MS to BS or BS to MS.,
        /// </summary>
        /// <returns>true if they are the same, false if different.</returns>
        private bool IsModeConsistent(bool isBaseCurrent)
        {
            // Are they the same?
            if (isBaseCurrent == m_IsBasePrevious)
            {
                // Returns true when the link matches the previous call's. CheckRadioDevice changes
                // the device only when this returns false.
                return true;
            }

            return false;
        }

        private int MaxSpreadingCodeLevel(bool isBase)
        {
            int maxSpreadingCodeLevel;
            if (isBase)
            {
                // Base allows one code level more than mobile: 9 versus 8.
                maxSpreadingCodeLevel = 9;  // 0-8 (can monitor DPCCH which may be rate 4 in some cases)
            }
            else
            {
                maxSpreadingCodeLevel = 8;  // 0-7 
            }
            return maxSpreadingCodeLevel;
        }

        private NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs syncType)
        {
            int id = 0;

            // STTD shares the CPICH A2 mode with CPICH_A2, and any unlisted sync type falls back
            // to CPICH A1.
            switch (syncType)
            {
                case DemodSyncTypeBs.CPICH:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkCpichA1;
                    break;
                case DemodSyncTypeBs.CPICH_A2:
                case DemodSyncTypeBs.STTD:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkCpichA2;	    // bebopTYPE_DOWNLINK_dSTTD_cCPICH_A2_SSTD
                    break;
                case DemodSyncTypeBs.SCH:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkPrimarySCH;
                    break;
                case DemodSyncTypeBs.SYMBOL_BASED:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkSymbol;
                    break;
                case DemodSyncTypeBs.TSTD_SCH_A1:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkTstdSchA1;
                    break;
                case DemodSyncTypeBs.TSTD_SCH_A2:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkTstdSchA2;
                    break;
                default:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeDownlinkType.NextBopSyncModeDownlinkCpichA1;
                    break;
            }
            return (NextBopSyncModeDownlinkType)id;
        }

        private int GetPrachPreambleSignature()
        {
            int selectedSignature = DDUtil.ExtractIntVal(this.m_data, "Preamble Signature");

            int signature;
            // The selected signature is read even when Auto is on, but the Auto value 16 replaces
            // it.
            if (DDUtil.ExtractBoolVal(this.m_data, "Preamble Signature Auto"))
            {
                signature = 16;    // Auto
            }
            else
            {
                signature = selectedSignature;
            }
            return signature;
        }

        private NextBopSyncModeUplinkType SyncTypeIdForMacUplink(BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs syncType)
        {
            int id = 0;

            // DPCCH sync depends on the slot format: auto gives the slot-format-auto mode and any
            // explicit format the known-format mode. Unlisted sync types also fall back to the
            // known-format mode.
            switch (syncType)
            {
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.DPCCH:
                {
                    BriroDor.Measurements.WcdmaEnums.SlotFormatType slotType = (BriroDor.Measurements.WcdmaEnums.SlotFormatType)DDUtil.ExtractEnumVal(this.m_data, "Slot Format");
                    if (slotType == SlotFormatType.SLOT_FORMAT_AUTO)
                    {
                        id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkSlotFormatAuto; // Slot Format Auto
                    }
                    else
                    {
                        id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkSlotFormatKnown; // DPCCH Muting
                    }
                    break;
                }
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.PRACH_MESSAGE:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkPrachMessage;
                    break;
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.EDPCCH:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkEdpcch;
                    break;
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.PRACH_PREAMBLE:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkPrachPreamble;
                    break;
                default:
                    id = (int)WcdmaDemodCommon.NextBopSyncModeUplinkType.NextBopSyncModeUplinkSlotFormatKnown;
                    break;
            }

            return (NextBopSyncModeUplinkType)id;
        }

        private string GetSlotFormatInText()
        {
            // The text starts as "0" and stays "0" for DPCCH with auto slot format and for sync
            // types other than DPCCH and PRACH message. DPCCH formats 0 to 5 give their digit, and
            // PRACH message always gives "1".
            string slotFormat = "0";
            BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs syncTypeMs = (BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs)DDUtil.ExtractEnumVal(this.m_data, "Sync Type for MS");
            BriroDor.Measurements.WcdmaEnums.SlotFormatType slotType = (BriroDor.Measurements.WcdmaEnums.SlotFormatType)DDUtil.ExtractEnumVal(this.m_data, "Slot Format");

            switch (syncTypeMs)
            {
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.DPCCH:
                    switch (slotType)
                    {
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT_AUTO:
                            break;

                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT0:
                            slotFormat = "0";
                            break;
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT1:
                            slotFormat = "1";
                            break;
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT2:
                            slotFormat = "2";
                            break;
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT3:
                            slotFormat = "3";
                            break;
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT4:
                            slotFormat = "4";
                            break;
                        case BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT5:
                            slotFormat = "5";
                            break;
                        default:
                            throw new Exception("WcdmaRho:GetSlotFormatInText(): Unexpected syncTypeMs.");
                    }
                    break;
                case BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.PRACH_MESSAGE:
                    slotFormat = "1";
                    break;
            }
            return slotFormat;
        }

        private WcdmaTestModelEntry.TestModelIdOf3gpp GetSymbolBoundary(bool isBase)
        {
            WcdmaTestModelEntry.TestModelIdOf3gpp id;
            BriroDor.Measurements.TestModel.TestModelWcdmaBsType tmWcdmaBs = (BriroDor.Measurements.TestModel.TestModelWcdmaBsType)DDUtil.ExtractEnumVal(this.m_data, "Symbol Boundary BTS");
			
            // Mobile setups always get no test model, whatever the BTS setting holds.
            if (!isBase)    // Uplink = Mobile
            {
                return WcdmaTestModelEntry.TestModelIdOf3gpp.None;  // testmodel is "None" by 3GPP/FDD testmodel
            }

            // Auto, and any BTS type not listed, map to None. Each listed test model maps to its
            // one matching 3GPP test model ID.
            if (tmWcdmaBs == TestModelWcdmaBsType.Auto)
            {
	       		id = WcdmaTestModelEntry.TestModelIdOf3gpp.None;	// testmodel is "None" by 3GPP/FDD testmodel
			}
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM1w16DpchwSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm1_16Dpch_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM1w32DpchwSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm1_32Dpch_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM1w64DpchwSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm1_64Dpch_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM2wSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm2_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM3w16DpchwSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm3_16Dpch_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM3w32DpchwSccpch)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm3_32Dpch_wSccpch;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM4)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm4;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM4wCpich)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm4_wCpich;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM5Hspdsch2)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm5_Hspdsch2;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM5Hspdsch4)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm5_Hspdsch4;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM5Hspdsch8)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm5_Hspdsch8;
            }
            else if (tmWcdmaBs == TestModelWcdmaBsType.TM6Hspdsch8)
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.Tm6_Hspdsch8;
            }
            else
            {
                id = WcdmaTestModelEntry.TestModelIdOf3gpp.None;
            }

            return id;
        }
        #endregion // Private methods

        #region Variables

        /// <summary>
        /// m_MacMeas receives every setting written by this class.
        /// </summary>
        private BriroDor.MAC.RhoWcdmaMac m_MacMeas;
        private IIQCaptureApplication m_ParentApplication;
        private IDataDictionary m_data;
        private Hashtable m_Platform;
        private TestModelWcdma m_TestModelWcdma;
        private IMacSyncEngine m_CommonIQAcq;
        /// <summary>
        /// The auto-ranging flag is read by AutoPowerRanging and forced false by the multiport
        /// constructor when no sync engine is given.
        /// </summary>
        private IBooleanParameter m_isAutoRangingEnabled;

        // Private data members
        private AutoAttenuator m_AutoAttenMop;
        /// <summary>
        /// The last attenuator search result, filled by DoAutoAttenation.
        /// </summary>
        private AutoAttenuator.AttenAndMaxPowerValueResult m_attenAndMaxPower;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;

        // Private data member for Auto FE Gain
        private AutoFeGain m_AutoFeGainMop;
        /// <summary>
        /// The last auto FE gain result, filled by AutoFeGain.
        /// </summary>
        private AutoFeGain.AutoRangeResults m_AutoRangeResults;

        // Power Ranging member 
        private AutoPowerRanging m_autoPowerRangingMop = null;
        /// <summary>
        /// Holds the default value until DoPowerRanging first runs.
        /// </summary>
        private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults = default;

        protected IBooleanParameter m_MPAdapterPreamp;
        /// <summary>
        /// Starts true, so the first setup for a mobile link is seen as a link change by
        /// CheckRadioDevice.
        /// </summary>
        private bool m_IsBasePrevious = true;

        /// <summary>
        /// parameter for auto calcluate atten 
        /// </summary>
        private IDoubleParameter m_AutoCalcElecAtten;
        /// <summary>
        /// Auto-calculated attenuation outputs, set only by the multiport constructor and written
        /// by DoAutoAttenation.
        /// </summary>
        private IDoubleParameter m_AutoCalcMechAtten;
		#endregion //Variables
    }
}
