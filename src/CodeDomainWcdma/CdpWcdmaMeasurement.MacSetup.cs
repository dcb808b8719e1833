/*
 * Copies the measurement's user settings onto a CdpWcdma MAC measurement object and connects that
 * object to the instrument. ConstructRelationWithMac builds the MAC measurement and an IQ
 * acquisition engine, then picks one auto-ranging helper and hooks up the completion and
 * array-manager observers. It then pushes the link-mode flags, cold-starts the MAC and snapshots
 * the mode parameter group. SetupParametersToMac translates the data source, RF path, sync, test
 * model, demodulation and analysis parameters into MAC properties, branching throughout on
 * downlink (IsBase) versus uplink. It writes to m_macMeas, which ConstructRelationWithMac assigns.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using System.Windows.Forms;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.TestModel;
using BriroDor.MacUtilities;
using BriroDor.MAC.CaptureBufferEnums;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Types;
using BriroDor.Utils;

using Keysight.SA.Data;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;
using WcdmaDemodCommon = BriroDor.MAC.WcdmaDemodCommon;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    using WcdmaTestModelEntry = BriroDor.MAC.WcdmaTestModelEntry;
	/// <summary>
	/// Measurement class for W-CDMA Code Domain Power
	/// </summary>
	public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
        /// <summary>
        /// Returns true only when m_packedMode holds PACK_MODE1; every other pack mode gives false.
        /// </summary>
        private bool IsPackedMode()
        {
            if (((DemodBitsPackModeType)m_packedMode.Value) == DemodBitsPackModeType.PACK_MODE1) return true;
            return
            false;
        }

		bool IsResultOfIorQ()
		{
		    if (!IsBase())
			{
				if ((m_macMeas.DemodAnalysisIQPart == "I_PART") || (m_macMeas.DemodAnalysisIQPart == "Q_PART")) 
					return true;
			}
					return false;
		}

		/// <summary>
		/// Only the Inputs choice maps to the MAC Inputs source; any other UI value falls through
		/// to Capture.
		/// </summary>
		CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
		{
			if (dataSourceUi == DataSourceSoapp.Inputs)
				return  CaptureBufferEnums.DataSourceType.Inputs;

            return CaptureBufferEnums.DataSourceType.Capture;
		}

		/// <summary>
		///  Save the reference of CdpWcdmaMeasurement object for future use. 
		///  We're using this reference to get data from the MAC in OnDone.
		/// </summary>
        public void ConstructRelationWithMac(string appName)
		{
		    // Both MAC objects below come from this one factory, created by type-name string under
		    // the same application name.
		    MacFactory factory = MacMetaFactory.Create();

            // The physics host name from these factories is passed to the acquisition engine and
            // later set as the MAC's physics server location.
            IPhysicsRequestFactories requestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			m_macMeas = (CdpWcdma)factory.CreateMeasurement("BriroDor.MAC.CdpWcdma", appName, "MeasScience");

			m_commonIQAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName,
                                                                          "MeasScience", new object[] {requestFactories.HostName});

			// Auto-ranging helpers need the acquisition engine; without it, the auto-ranging
			// parameter is forced off instead.
			if (m_commonIQAcq != null)
			{
				// Look in IQAcqHandler for an example of how to get results using IResultsReference
				// objects.  We're exposing the array manager to tell later when we're done.
				m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);


                // Exactly one ranging helper is created, in priority order: front-end gain if
                // available, else RF input power ranging, else the attenuator fallback. Each one
                // shares m_commonIQAcq and DataDictionary.
                if (IoUtils.AutoFeGainAvailable())
                    m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, DataDictionary);
                else
                    if (IoUtils.RFInputPowerRangingAvailable)
                        m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    else
                    {
				        m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
                        AssertUtil.DebugAssert("Unable to create m_autoAttenMop in CdpWcdmaMeas.", m_autoAttenMop != null);
                    }
            }
			else
				m_isAutoRangingEnabled.Value = false;

			// OnMacCompleted is subscribed here, before Initialize runs.
			m_macMeas.Completed += OnMacCompleted;
			m_macMeas.PhysicsServerLocation = requestFactories.HostName;
		    m_macMeas.PlatformDatabase = m_platformDB;
		    m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();

		    // Link direction and HSDPA flags are set ahead of the COLD_START Initialize call, so
		    // initialization runs with the current mode.
		    SetupModeParameterWithMac();
		    m_macMeas.InitializeMode = BriroDor.MAC.WcdmaDemodCommon.InitializeModeType.COLD_START;

		    m_macMeas.Initialize(null);

            // The RF input range operation is added only under the same power-ranging condition
            // that can select AutoPowerRanging above.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Amplitude-correction operations are registered with the assistant, and the MAC's
            // correction state is set from MeasConfig.
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler, MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
            m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

		    // Taken last, after the MAC has been created, initialized and wired to its observers.
		    TakeSnapShotModeParameterGroup();
		}

        /// <summary>
        /// Also called from ConstructRelationWithMac before initialization. SetupParametersToMac
        /// repeats the HSDPA and HSPA+ writes but not the radio link.
        /// </summary>
        public void SetupModeParameterWithMac()
        {
            bool isDownLink = IsBase();
            m_macMeas.RadioLink = isDownLink ? "WCDMADownlink" : "WCDMAUplink";

            bool isHsdpaEnable = IsHsdpaEnable();
            m_macMeas.EnableHSDPAFeatures = isHsdpaEnable;

            IBooleanParameter ehsdpaEnable = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            m_macMeas.EnableEHSPAFeatures = ehsdpaEnable.Value; //is ehsdpa enable
        }
        
		/// <summary>
		/// Take parameter from the measApp and setup them to Mac
		/// </summary>
		public void SetupParametersToMac()
		{

            // DataSource is always written. The capture buffer and sampling frequency below apply
            // only to the Capture choice.
            m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);

            if (((DataSourceSoapp)m_dataSource.Value) == DataSourceSoapp.Capture)
            {
                // Both the buffer and its SampleInterval entry must exist, otherwise the MAC keeps
                // whatever buffer and frequency it had. For example, a SampleInterval of 1e-8 s
                // gives 100 MHz.
                if (((IIQCaptureApplication)ParentApplication).CaptureBuffer != null && ((IIQCaptureApplication)ParentApplication).IQDataTable["SampleInterval"] != null)
                {
                    m_macMeas.CaptureBuffer = ((IIQCaptureApplication)ParentApplication).CaptureBuffer;
                    double sampleInterval = (double)((IIQCaptureApplication)ParentApplication).IQDataTable["SampleInterval"];
                    m_macMeas.SamplingFrequency = 1.0 / sampleInterval;
                }
            }

            AssignOperationUtility.SetupCenterFrequency(m_macMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

			m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary);

		    m_macMeas.IFBW = _ifBw.Value;

            IEnumParameter bBIQIRangeParam = DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter bBIQQRangeParam = DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");

            m_macMeas.BbiqIRange = (BbiqGainRange)bBIQIRangeParam.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)bBIQQRangeParam.Value;

            m_macMeas.ElecAttBypass = this.m_ElecAttBypass.Value;
            m_macMeas.MechAttenuation = m_MechAtten.Value;
            m_macMeas.ElecAttenuation = m_ElecAtten.Value;
            // External gain is passed as a negative attenuation: a 10 dB external gain becomes
            // ExternalAtten of -10.
            m_macMeas.ExternalAtten = -GetExtGainValue();

            m_macMeas.FeGain = m_FeGain.Value;
            m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            // With IF gain on, the platform's maximum IF gain is read from the PlatformDatabase
            // hashtable; with it off, the gain is 0 dB.
            if (this._ifGainState.Value)
			{
			    Hashtable pdb = (Hashtable) DataDictionary["PlatformDatabase"];
				m_macMeas.IFGain = pdb.SafeGet<double>("MaxIfGainInDb");
            }
			else
                m_macMeas.IFGain = 0d;

		    // With the preamp on, RFBand selects LowBand and any other band selects HighBand; with
		    // it off, the preamp mode is Off.
		    if (_internalPreampOnOff.Value)
		    {
		        if (_internalPreampBand.Value.Equals(PreampBand.RFBand))
		            m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.LowBand;
		        else
		            m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.HighBand;
		    }
		    else
		        m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;


            m_macMeas.PreSelectorOffset = m_preselAdjust.Value;

            
           

			// The LO mode is derived for demod measurements with phase-noise optimization On.
			m_macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(m_data, PhaseNoiseOpt.On);

			bool isDownLink = IsBase();
			bool isHsdpaEnable = IsHsdpaEnable();
            m_macMeas.EnableHSDPAFeatures = isHsdpaEnable;

            IBooleanParameter ehsdpaEnable = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            m_macMeas.EnableEHSPAFeatures = ehsdpaEnable.Value; //is ehsdpa enable

            

			// This slot count from the capture interval feeds TotalNumSlots, the demod flow mode
			// and the measurement-interval clamp further down.
			int totalNumSlots = CalculateUtil.GetTotalNumSlots(m_captureIntervalScpi.Value);
            m_macMeas.TotalNumSlots = totalNumSlots;
			m_macMeas.DemodFlowMode = GetDemodFlowMode(totalNumSlots);
           
            // Peak code domain error is evaluated at code level 8 for downlink and level 2 for
            // uplink.
            int codeLevelForPkCDE = isDownLink ? 8 : 2;
            m_macMeas.CodeLevelForPkCDE = codeLevelForPkCDE;

			m_macMeas.SignalChipRate = (float)m_chipRate.Value;

			MeasResultsType measType = (MeasResultsType)m_measType.Value;
            m_macMeas.MeasType = measType;

			SpectrumType spectrum = (SpectrumType)m_spectrum.Value;
			m_macMeas.SpectralInversion = (spectrum == SpectrumType.NORMAL);
			m_macMeas.SyncWithInvertedSCH = true;
		

			// The minimum code level depends on direction and HSDPA and goes to a
			// direction-specific property, while the maximum is shared. The minimum also sizes the
			// active-flag and mod-format vectors built below.
			int minCodeLevel = MinSpreadingCodeLevel(isDownLink, isHsdpaEnable);
		    int maxCodeLevel = MaxSpreadingCodeLevel(isDownLink);
			if(isDownLink)
				m_macMeas.MinimumCodeLevelDownlink = minCodeLevel;
			else
				m_macMeas.MinimumCodeLevelUplink = minCodeLevel;
            m_macMeas.MaximumCodeLevel = maxCodeLevel;

			//**** Test Model ****
			if(isDownLink)
			{
				// Downlink test model. Auto means no test model, with active channels found
				// automatically or by the user power threshold. Custom keeps TestModelNone but
				// supplies custom active and mod-format vectors. A standard model sets TestModelId
				// plus its standard vectors.
				TestModelWcdmaBsType testModelIndex = (TestModelWcdmaBsType)m_symbolBoundaryBs.Value;
				bool isAutoMode = m_activeSetThresholdAuto.Value;  
				if(testModelIndex == TestModelWcdmaBsType.Auto) // Test Model Off Case
				{
					m_macMeas.TestModelId = WcdmaTestModelEntry.TestModelIdOf3gpp.TestModelNone;
						
					if(isAutoMode)
					{
						m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.AUTO;
					}
					else
					{
						m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.USER_ENTRY;
						m_macMeas.ActiveIDPowerThresholdInDB = (float)m_activeSetThreshold.Value;
					}
					m_macMeas.ModFormatIDMode = (int)WcdmaDemodCommon.EnumModFormatIdMode.USER_ENTRY;
				}
				else if(testModelIndex == TestModelWcdmaBsType.Custom)
				{
					m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.SUPPRESS_MSB;
					m_macMeas.TestModelId = WcdmaTestModelEntry.TestModelIdOf3gpp.TestModelNone;
					m_macMeas.ActiveFlagUserEntryV = m_testModelWcdma.GetCustomActiveFlagUserEntryV(true, minCodeLevel);
					m_macMeas.ModFormatIDMode = (int)WcdmaDemodCommon.EnumModFormatIdMode.SUPPESS_MSB;
					m_macMeas.ModFormatUserEntryV = m_testModelWcdma.GetCustomModFormatUserEntryV(true, minCodeLevel);
				}
				else
				{
					m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.SUPPRESS_MSB;
					m_macMeas.TestModelId = m_testModelWcdma.GetSymbolBoundary(isDownLink);
					m_macMeas.ActiveFlagUserEntryV = m_testModelWcdma.GetStandardActiveFlagUserEntryV(testModelIndex, minCodeLevel);
					m_macMeas.ModFormatIDMode = (int)WcdmaDemodCommon.EnumModFormatIdMode.SUPPESS_MSB;
					m_macMeas.ModFormatUserEntryV = m_testModelWcdma.GetStandardModFormatUserEntryV(testModelIndex, minCodeLevel);
				}
			}
			else
			{
				// Uplink has no standard test models. Auto behaves like the downlink Auto case,
				// and any other choice uses the custom active-flag vector with TestModelNone.
				TestModelWcdmaMsType testModelIndex = (TestModelWcdmaMsType)m_symbolBoundaryMs.Value;
				bool isAutoMode = m_activeSetThresholdAuto.Value;  
				if(testModelIndex == TestModelWcdmaMsType.Auto) // Test Model Off Case
				{
					m_macMeas.TestModelId = WcdmaTestModelEntry.TestModelIdOf3gpp.TestModelNone;

					if(isAutoMode)
					{
						m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.AUTO;
					}
					else
					{
						m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.USER_ENTRY;
                      
						m_macMeas.ActiveIDPowerThresholdInDB = (float)m_activeSetThreshold.Value;
					}

                    }
				else
				{
					m_macMeas.ActiveIDMode = (int)WcdmaDemodCommon.EnumActiveIdMode.SUPPRESS_MSB;
					m_macMeas.TestModelId = WcdmaTestModelEntry.TestModelIdOf3gpp.TestModelNone;
					m_macMeas.ActiveFlagUserEntryV = m_testModelWcdma.GetCustomActiveFlagUserEntryV(false, minCodeLevel);
				}
                // Uplink always uses user-entry mod-format identification, whichever branch ran
                // above.
                m_macMeas.ModFormatIDMode = (int)WcdmaDemodCommon.EnumModFormatIdMode.USER_ENTRY;
			}

			//**** Channel Analysis ****
            SetModulationSchemeForChannelAnalysis();

		    if (isDownLink)
		    {
		        WcdmaDemodCommon.NextBopSyncModeDownlinkType syncTypeIDForBop =
		            SyncTypeIdForMacDownlink((DemodSyncTypeBs) m_syncTypeBs.Value);
		        m_macMeas.SyncModeSelectionDownlink = (int) syncTypeIDForBop;

		        // Fine timing is honoured only for PSCH or PSCH_SSCH sync; every other downlink
		        // sync mode forces it off.
		        if (syncTypeIDForBop == WcdmaDemodCommon.NextBopSyncModeDownlinkType.PSCH ||
		            syncTypeIDForBop == WcdmaDemodCommon.NextBopSyncModeDownlinkType.PSCH_SSCH)
		        {
		            IBooleanParameter fineTimingFlag =
		                DataDictionary.SafeGet<IBooleanParameter>("fineTimingFlag");
		            m_macMeas.FineTimingFlag = fineTimingFlag.Value;
		        }
		        else
		            m_macMeas.FineTimingFlag = false;

		        IEnumParameter syncConfig = DataDictionary.SafeGet<IEnumParameter>("syncConfig");
		        m_macMeas.SyncConfig = (int) syncConfig.Value;
		        // The downlink symbol-based sync channel comes from the sync symbol rate,
		        // converted to a code level, and the sync code number.
		        m_macMeas.SymbolBasedSyncCodeLevel = WcdmaCommonUtil.GetCodeLevel(m_syncSymbolRate.Value);
		        m_macMeas.SymbolBasedSyncCodeIndex = m_syncCodeNumber.Value;
		    }
		    else
		    {
		        WcdmaDemodCommon.NextBopSyncModeUplinkType syncTypeIDForBop = SyncTypeIdForMacUplink((DemodSyncTypeMs) m_syncTypeMs.Value);
		        m_macMeas.SyncModeSelectionUplink = (int) syncTypeIDForBop;

		        // E-DPCCH sync uses a fixed code level of 8 and code index of 1 rather than any
		        // user sync setting.
		        if ((DemodSyncTypeMs)m_syncTypeMs.Value == DemodSyncTypeMs.EDPCCH)
		        {
                    int e_syncSymbRate = 8;
                    int e_syncCodeNumber = 1;

                    m_macMeas.SymbolBasedSyncCodeLevel = e_syncSymbRate;
                    m_macMeas.SymbolBasedSyncCodeIndex = e_syncCodeNumber;
		        }
                // Uplink never uses fine timing.
                m_macMeas.FineTimingFlag = false;

                // A preamble signature is supplied only when syncing on the PRACH message part.
                if ((DemodSyncTypeMs)m_syncTypeMs.Value == DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    m_macMeas.PreambleSignature = GetPrachPreambleSignature();
                }
            }

		    bool syncStartSlotEnable = m_syncStartSlotEnable.Value;
		    // With a sync start slot enabled, analysis starts at the user's slot; otherwise the
		    // MAC chooses, and DesiredSlotIndex is left untouched.
		    WcdmaDemodCommon.AnalysisModeEnum analysisMode = syncStartSlotEnable
		                                                         ? WcdmaDemodCommon.AnalysisModeEnum.SPECIFIED_SLOT
		                                                         : WcdmaDemodCommon.AnalysisModeEnum.AUTOMATIC;
		    m_macMeas.AnalysisMode = (int) analysisMode;
            if (syncStartSlotEnable)
                m_macMeas.DesiredSlotIndex = m_syncStartSlot.Value;

			// *** Demodulation ***
			m_macMeas.SkipRxFilter = !m_rrcFilter.Value;
			m_macMeas.Alpha = (float)m_filterAlpha.Value;

			if(isDownLink)
			{
				// For example, scramble type 1, primary code 10 and offset 3 give 1*8192 + 10*16 +
				// 3 = 8355.
				int primaryScramblingCodeNumber = (int)((ScrambleCodeType)m_scrambleCodeType.Value) * 8192 +
				                                  m_primaryScrambleCode.Value * 16 +
				                                  m_scrambleCodeOffset.Value;
				m_macMeas.DownlinkPrimaryScramblingCodeNumber = primaryScramblingCodeNumber;

                // When auto-detection is on, the MAC is told to detect the scrambler, and the
                // computed code number is still passed.
                m_macMeas.ScramblerAutoDetectionFlag = m_data.SafeGet<IBooleanParameter>(NameStrings.PrimaryScrambleCodeAuto).Value;
			}
			else
			{
				m_macMeas.UplinkLongScramblingCodeNumber = m_scrambleCode.Value;
			}

			if(!isDownLink)
			{
				// The slot format is sent as text and only for uplink.
				string strSlotFormat = GetSlotFormatInText();
				m_macMeas.SyncSlotFormat = strSlotFormat;
			}

			FrequencyToleranceRangeType toleranceRange = (FrequencyToleranceRangeType)m_frequencyErrorToleranceRange.Value;
			// Pre-frequency estimation runs only for the WIDE tolerance range.
			bool doPreFreqEst = (toleranceRange == FrequencyToleranceRangeType.WIDE);
			m_macMeas.DoPreFrequencyEstimationFlag = doPreFreqEst;

			bool isTDpchAuto = m_tDpchAuto.Value;
			if(isDownLink)
			{
				// Downlink writes the user T-DPCH value only in manual mode. Uplink always uses
				// user entry, with the HS-DPCCH timing value.
				TDpchDetectionModeType mode = isTDpchAuto ? TDpchDetectionModeType.FULL_AUTO
                                                          : TDpchDetectionModeType.USER_ENTRY;
				if(isTDpchAuto == false) 
					m_macMeas.TDPCHUserEntryValue = m_tDpch.Value;
				m_macMeas.TDPCHDetectionMode = (int)mode;
			}
			else
			{
				m_macMeas.TDPCHDetectionMode = (int)WcdmaDemodCommon.EnumTdpchDetectMode.USER_ENTRY; 
				m_macMeas.TDPCHUserEntryValue = m_tHsDpcch.Value;
			}

			if(isDownLink)
			{
				m_macMeas.SuppressSCHFlag = m_schSuppression.Value;
			}

			m_macMeas.UseMultiChannelEstimator = m_multiChannelEstimator.Value;

			// Multi-channel timing compensation is enabled only when timing estimation is set to
			// CHANNEL.
			TimingEstimationType tmEstimation = (TimingEstimationType)m_timingEstimation.Value;
			bool isTmEsimChannel = (tmEstimation == TimingEstimationType.CHANNEL);
			m_macMeas.EnableMultiChannelTimingCompensation = isTmEsimChannel;

            bool burstDetect = m_dtxBurstDetect.Value;
			// Downlink maps burst detection to both the power and I/Q burst flags (PWR or OFF).
			// Uplink maps it to the HS-DPCCH burst flag only.
			if (IsBase())
			{
                if (burstDetect)
                {
                    m_macMeas.PowerBurst = (int)WcdmaDemodCommon.EnumBurstDetectFlag.ON;
                    m_macMeas.IorQBurst = (int)WcdmaDemodCommon.EnumIqBurstDetectMode.PWR;
                }
                else
                {
                    m_macMeas.PowerBurst = (int)WcdmaDemodCommon.EnumBurstDetectFlag.OFF;
                    m_macMeas.IorQBurst = (int)WcdmaDemodCommon.EnumIqBurstDetectMode.OFF;
                }
			}
			else
            {
                m_macMeas.HSDPCCHBurst = burstDetect ? (int)WcdmaDemodCommon.EnumBurstDetectFlag.ON : (int)WcdmaDemodCommon.EnumBurstDetectFlag.OFF;
			}

            m_macMeas.EvmIncludingIQOffset = true;
            //*** Advanced ***
            m_macMeas.MultiCarrierFilter = true;

            // The user symbol rate is converted to a code level, which pairs with the code number
            // to pick the channel for demod analysis.
            int symbRate = WcdmaDemodCommon.GetCodeLevel(m_symbolRate.Value);
            int codeNumber = m_codeNumber.Value;
            m_macMeas.DemodAnalysisCodeLevel = symbRate;
            m_macMeas.DemodAnalysisCodeIndex = codeNumber;

            if (!isDownLink)
            {
                DemodIqBranchType iqBranch = (DemodIqBranchType)m_iqBranch.Value;
                switch (iqBranch)
                {
                    case DemodIqBranchType.I_PHASE:
                        m_macMeas.DemodAnalysisIQPart = "I_PART";
                        break;
                    case DemodIqBranchType.Q_PHASE:
                        m_macMeas.DemodAnalysisIQPart = "Q_PART";
                        break;
                    default:
                        m_macMeas.DemodAnalysisIQPart = "IQ_PART";
                        break;
                }
            }
            else
                m_macMeas.DemodAnalysisIQPart = "IQ_PART";

            int measOffset = m_measOffset.Value;
            int measInterval = m_measInterval.Value;
            // If offset plus interval exceeds the captured slots, both values are reset rather
            // than trimmed. With 15 slots, an offset of 10 and an interval of 8 give 18 > 15, so
            // the offset becomes 0 and the interval 1.
            if (totalNumSlots < measOffset + measInterval)
            {      // to assure measInterval won't be greater 
                measOffset = 0;                                       // that slot number - measOffset
                measInterval = 1;
            }
            m_macMeas.DemodAnalysisPCGInterval = measInterval;
            m_macMeas.DemodAnalysisPCGOffset = measOffset;

            float iqPhaseOffset = (float)m_txDiversityIqAxisRotationScpi.Value;
            m_macMeas.ChannelAnalysisPhaseOffset = iqPhaseOffset;
            m_macMeas.DisableFrequencyCompensation = !m_frequencyCompensation.Value;
            m_macMeas.DisablePhaseCompensation = !m_phaseCompensation.Value;
            m_macMeas.Composite = m_codeDomainComposite.Value;
            // The composite-off symbol rate is converted to a code level in the same way as the
            // analysis symbol rate.
            m_macMeas.CompositeOffCodeLevel = WcdmaDemodCommon.GetCodeLevel(m_codeDomainCompositeSymbolRate.Value);

			if (!IsBase())
			{
				// The uplink DPCH configuration is mapped to its MAC form only for uplink.
				UplinkDpchConfigType uplinkDpchConfig = (UplinkDpchConfigType)m_uplinkDpchConfig.Value;
				m_macMeas.UplinkDpchConfig = GetUplinkDpchConfigForMac(uplinkDpchConfig);
			}

			if (IsBase())
			{
			    // PICH and MICH code settings apply only to downlink.
			    m_macMeas.PichCodeIndex = m_pichCodeNumber.Value;
                m_macMeas.MichCodeIndex = m_michCodeNumber.Value;
                m_macMeas.MichCodeEnable = m_michCodeNumberEnable.Value;
			}

			// Slot-by-slot frequency compensation is disabled for downlink and for uplink with
			// HSDPA. It stays enabled only for uplink without HSDPA.
			if (IsBase()){
				m_macMeas.DisableSlotBySlotFreqCompen = true;
			}
			else {
				if (IsHsdpaEnable()){
					m_macMeas.DisableSlotBySlotFreqCompen = true;
				}
				else {
					m_macMeas.DisableSlotBySlotFreqCompen = false;
				}
			}			
			
			m_macMeas.DemodBitsPackMode = GetDemodBitsPackModeType((DemodBitsPackModeType)m_packedMode.Value);

			// The S-CCPCH sync symbol rate is converted to a code level and sent with its code
			// number, regardless of direction.
			int codeLevel = WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_data, "S-CCPCH Sync Symbol Rate"));
			int codeNumber1 = DDUtil.ExtractIntVal(m_data, "S-CCPCH Sync Code Number");
			m_macMeas.SCCPCHCodeLevel = codeLevel;
			m_macMeas.SCCPCHCodeIndex = codeNumber1;

            // Both equalizer modes turn the equalizer on, but only the combined spectrum-inversion
            // mode also turns on the mirror spectrum.
            MEqualizerModeType mEqual = (MEqualizerModeType)m_data.SafeGet<IEnumParameter>("MEqualizer Mode").Value;
            m_macMeas.EqualizerOn = mEqual == MEqualizerModeType.Equalizer || mEqual == MEqualizerModeType.SpecInvAndEuqalizer;
            m_macMeas.MirrorSpectrumOn = mEqual == MEqualizerModeType.SpecInvAndEuqalizer;
		}

    }
}
