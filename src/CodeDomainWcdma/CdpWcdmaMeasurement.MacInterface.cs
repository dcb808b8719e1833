using System;
using Keysight.Ccl.Api.UI;
using System.Diagnostics.CodeAnalysis;
using Agilent.TMFramework.InstrumentIO;
using Agilent.Common.MemoryManager;
using BriroDor;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using Env = Agilent.TMFramework.InstrumentIO.TmEnvironment;
using TmOutputReady = Agilent.TMFramework.InstrumentIO.OutputReadyEventArgs;
using TmExceptions = Agilent.TMFramework.TMFrameworkException;
using EventHandling = Agilent.TMFramework.InstrumentIO.FunctionEventHandling;
using BriroDor.Measurements.TestModel;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Vsa.Steps.Interop;
using Keysight.SA.Data;
using System.Xml.Serialization;
using WcdmaDemodCommon = BriroDor.MAC.WcdmaDemodCommon;


namespace BriroDor.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Code Domain measurement class
	/// </summary>
	public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
	#region Code Domain measurement "parameters rules" methods

		private void AdjustSettingForDeviceSelection()
		{
			// The symbol rate, the sync symbol rate and the composite symbol rate all take the
			// same downlink or uplink quantizer, so their allowed values stay consistent.
			if (IsBase())
			{
				m_symbolRate.StepProvider =  (INumericStepProvider)m_stepProviderSymbolRateDownlink;
				m_symbolRate.RpgProvider =  (INumericStepProvider)m_stepProviderSymbolRateDownlink;
				(m_symbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateDownlink;

				m_syncSymbolRate.StepProvider =  (INumericStepProvider)m_stepProviderSymbolRateDownlink;
				m_syncSymbolRate.RpgProvider =  (INumericStepProvider)m_stepProviderSymbolRateDownlink;
				(m_syncSymbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateDownlink;

                m_codeDomainCompositeSymbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
                m_codeDomainCompositeSymbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
                (m_codeDomainCompositeSymbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateDownlink;
            }
			else
			{
				m_symbolRate.StepProvider =  (INumericStepProvider)m_stepProviderSymbolRateUplink;
				m_symbolRate.RpgProvider =  (INumericStepProvider)m_stepProviderSymbolRateUplink;
				(m_symbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateUplink;

				m_syncSymbolRate.StepProvider = (INumericStepProvider)m_stepProviderSymbolRateUplink;
				m_syncSymbolRate.RpgProvider = (INumericStepProvider)m_stepProviderSymbolRateUplink;
				(m_syncSymbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateUplink;

                m_codeDomainCompositeSymbolRate.StepProvider = m_stepProviderSymbolRateUplink;
                m_codeDomainCompositeSymbolRate.RpgProvider = m_stepProviderSymbolRateUplink;
                (m_codeDomainCompositeSymbolRate as INumericParameter).EntryQuantizer = m_stepProviderSymbolRateUplink;
            }

            // Fixed count of marker parameters. The m_markerTrace and m_markerXArray arrays must
            // hold at least this many entries.
            const int numOfMarkers = 12;
            for (int markerIdx = 0; markerIdx < numOfMarkers; markerIdx++)
            {
                double step;
                // Half-code steps are allowed only for MS code-domain power or error traces. Every
                // other combination steps by one code.
                if (((MarkerTrace)m_markerTrace[markerIdx].Value == MarkerTrace.CodeDomainPower ||
                    (MarkerTrace)m_markerTrace[markerIdx].Value == MarkerTrace.CodeDomainError) && 
                    m_radioDevice.Value == RadioDevice.Ms)
                {
                    step = 0.5;
                }
                else
                {
                    step = 1;
                    // Whole-code steps need an integer marker position, so any half-code value
                    // left from MS power or error traces is truncated toward zero, for example 7.5
                    // becomes 7.
                    m_markerXArray[markerIdx].Value = (double)((int)(m_markerXArray[markerIdx].Value));
                }
                m_markerXArray[markerIdx].StepProvider = new ConstantStepProvider(step);
                m_markerXArray[markerIdx].RpgProvider = new ConstantStepProvider(step);
            }
		}

		private void AdjustMinMaxSymbolRate(IIntParameter symbolRate)
		{
			if (IsBase())
			{
				// downlink
				symbolRate.MaxValue = MAX_SYMBOL_RATE;
				symbolRate.MinValue = MIN_SYMBOL_RATE_BS;
			}
			else
			{
				// 3.84Mcps DPDCH and 2.xxxx DPCCH for HSUPA. 
				// 960kcps DPDCH and 15kcps DPCCH otherwise. 
				if (m_hsdpaEnable.Value)
				{
					symbolRate.MaxValue = MAX_SYMBOL_RATE_HSUPA;
				}
				else 
				{
					symbolRate.MaxValue = MAX_SYMBOL_RATE;
				}
				// The uplink lower limit is 15 ksps whatever the HSDPA state; only the upper limit
				// depends on HSDPA.
				symbolRate.MinValue = 15000;
				
			}
		}

		private void AdjustMinMaxCodeNumber(IIntParameter codeNumber, IIntParameter symbolRate)
        {
            int codeLevel = WcdmaDemodCommon.GetCodeLevel(symbolRate.Value);
            // Code numbers run from 0 to 2^level - 1. For example, code level 4 gives 16 codes and
            // a maximum of 15.
            int maxCode = (int)Math.Pow(2.0, codeLevel);
            codeNumber.MaxValue = maxCode - 1;
            codeNumber.MinValue = 0;
        }

		#endregion

		#region Code Domain measurement External Gains
		/// <summary>
		/// Adjust the External Pre-Amplifier gain, Mobile station gain and Base station gain,
		/// only IAMs upgraded with this functionality.   
		/// </summary>
        private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
			m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
		}
		
		private double GetExtGainValue()
		{
			// Without a selection parameter, or when the selected gain parameter is absent, the
			// gain counts as 0 dB. Selections other than preamp or BTS use the MS gain.
			if(m_extGainValueSelection != null)
			{
				if((ExtGain)m_extGainValueSelection.Value == ExtGain.ExternalPreAmplifier)
				{
					if(m_extGainPreamp == null)	
					{
						return 0;
					}
					return m_extGainPreamp.Value;
				}
				else if((ExtGain)m_extGainValueSelection.Value == ExtGain.ExternalBtsTest)
				{
					if(m_extGainBTS == null)	
					{
						return 0;
					}
					return m_extGainBTS.Value;
				}
				else
				{
					if(m_extGainMS == null)	
					{
						return 0;
					}
					return m_extGainMS.Value;
				}
			}
			return 0;
		}

		/// <summary>
		/// Initialize the External Pre-Amplifier gain, Mobile station gain and Base station gain's event task
		/// </summary>
		private void InitializeExtGainEvents()
		{
			// Handlers are hooked only when the selection parameter exists, because each handler
			// reads m_extGainValueSelection without a null check.
			if(m_extGainValueSelection != null)
			{
				if(m_extGainPreamp != null)
				{
				    m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
				}
				if(m_extGainMS != null)
				{
					m_extGainMS.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
				}
				if(m_extGainBTS != null)
				{
					m_extGainBTS.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
				}
			}
		}

		///<summary>External Pre-Amplifier Gain changed event handler</summary>
		private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
		{
			// A restart happens only when the changed gain is the one currently selected. Edits to
			// the inactive gains are ignored.
			if((ExtGain)m_extGainValueSelection.Value == ExtGain.ExternalPreAmplifier)
			{
				AbortAndRestart();
			}
			return;
		}

		///<summary>External Mobile Station Gain changed event handler</summary>
		private void ExtGainMs_ValueChanged(object sender, EventArgs e)
		{
			if((ExtGain)m_extGainValueSelection.Value == ExtGain.ExternalMobileTest)
			{
				AbortAndRestart();
			}
			return;
		}

		///<summary>External Base Station Gain changed event handler</summary>
		private void ExtGainBts_ValueChanged(object sender, EventArgs e)
		{
			if((ExtGain)m_extGainValueSelection.Value == ExtGain.ExternalBtsTest)
			{
				AbortAndRestart();
			}
			return;
		}

		#endregion

		#region Mac Interface

		private int MinSpreadingCodeLevel(bool isBase, bool isHsdpaEnable)
		{
            // For downlink, min spreading code level is 2.
            // For uplink, min spreading code level is 1 with HSDPA enabled and 2 otherwise.
            int spreadingCodeLevel;
            if (isBase)
            {
                spreadingCodeLevel = 2;
            }
            else
            {
                // Uplink with HSDPA allows code level 1; downlink is always level 2.
                spreadingCodeLevel = isHsdpaEnable ? 1 : 2;
            }
            return spreadingCodeLevel;
		}

		private int	MaxSpreadingCodeLevel(bool isBase)
		{
			// The max spreading code depends on uplink or downlink.
            int spreadingCodeLevel = isBase ? 9 : 8;
            return spreadingCodeLevel;
		}

		private MAC.DemodFlowModeType GetDemodFlowMode(int totalNumSlots)
		{
			// Up to NUM_OF_MAX_SLOTS_FULL_MODE slots use full mode; anything above uses burst
			// mode.
			if (totalNumSlots <= NUM_OF_MAX_SLOTS_FULL_MODE)
                return MAC.DemodFlowModeType.FULL_MODE;
			else
                return MAC.DemodFlowModeType.BURST_MODE;
		}

		private bool IsTestModel5()
		{
			TestModelWcdmaBsType tm = (TestModelWcdmaBsType)m_symbolBoundaryBs.Value;
			if(tm == TestModelWcdmaBsType.TM5Hspdsch2 ||tm == TestModelWcdmaBsType.TM5Hspdsch4 ||
				tm == TestModelWcdmaBsType.TM5Hspdsch8)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks whether the <see cref="m_symbolBoundaryBs"/> is set to Auto or not
		/// </summary>
		/// <returns> returns true is <see cref="m_symbolBoundaryBs"/> is set to Auto else false </returns>
		private bool IsSymbolBoundaryAuto()
		{
			TestModelWcdmaBsType tm = (TestModelWcdmaBsType)m_symbolBoundaryBs.Value;
			if((int)tm == (int)TestModelWcdmaBsType.Auto)
			{
				return true;
			}
			return false;
		}

		private void SetModulationSchemeForChannelAnalysis()
		{
			DemodModSchemeType modScheme = (DemodModSchemeType)m_modScheme.Value;
			if(IsBase())
			{	
				// downlink
				if (IsHsdpaEnable() == true)
				{
					// The 64QAM selection is honoured only when HSPA+ is enabled. Without HSPA+, a
					// 64QAM choice falls back to full auto detection instead of a user-entry
					// format.
					if (IsHspaPlusEnable() == false && modScheme == DemodModSchemeType.QAM64)
						SetModulationSchemeOfChannelAsFullAuto();
					else
						SetModulationSchemeParamsBts();
				}
				else
				{
					SetModulationSchemeOfChannelAsFullAuto();
				}
			}
			else
			{
				// uplink 
				SetModulationSchemeOfChannelAsFullAuto();
			}
		}

		private void SetModulationSchemeParamsBts()
		{
			int codeLevel = WcdmaDemodCommon.GetCodeLevel(m_symbolRate.Value);
			DemodModSchemeType modScheme = (DemodModSchemeType)m_modScheme.Value;
			// Auto must be written explicitly here, because an earlier run may have left the
			// channel format as USER_ENTRY.
			if(modScheme == DemodModSchemeType.Auto)
			{
				// Full Auto. have to set this, because we set the ModScheme to QPSK or 16QAM or 64QAM in some cases
				m_macMeas.ModFormatIDModeChannel = (int)WcdmaDemodCommon.ChannelModFormatType.AUTO;
			}
			// The modulation scheme can be defined specifically now
			else if(codeLevel == 4)
			{
				// number of codes == 16				
				// User entry based scheme
				m_macMeas.ModFormatIDModeChannel = (int)WcdmaDemodCommon.ChannelModFormatType.USER_ENTRY;

				// default is QPSK
				Keysight.SA.Data.NextBopModFormatType nextBopModScheme = Keysight.SA.Data.NextBopModFormatType.QPSK;
				// Any scheme other than 16QAM or 64QAM, for example QPSK, keeps the QPSK default.
				if(modScheme == DemodModSchemeType.QAM16)
				{
					nextBopModScheme = Keysight.SA.Data.NextBopModFormatType.QAM16;
				}
				else if(modScheme == DemodModSchemeType.QAM64)
				{
					nextBopModScheme = Keysight.SA.Data.NextBopModFormatType.QAM64;
				}

				m_macMeas.ModFormatUserEntryValue = nextBopModScheme;
			}
			else
			{
				// Full Auto
				SetModulationSchemeOfChannelAsFullAuto();
			}
		}

		private void SetModulationSchemeOfChannelAsFullAuto()
		{
			m_macMeas.ModFormatIDModeChannel = (int)WcdmaDemodCommon.ChannelModFormatType.AUTO;
		}

		private void SetModulationSchemeOfChannelByTestModel()
		{
			int codeLevel = WcdmaDemodCommon.GetCodeLevel(m_symbolRate.Value);
			if(codeLevel == 4)
			{
				// User entry based scheme for HSPDSCH 3GPP test model 5
				// number of codes == 16
				// For BTS the spreading factor range is from 2 to 9, for UE from 1 to 8.
				m_macMeas.ModFormatIDModeChannel = (int)WcdmaDemodCommon.ChannelModFormatType.USER_ENTRY;

				// The minimum spreading level depends on direction and HSDPA state, as
				// MinSpreadingCodeLevel decides.
				int spreadingCodeLevel = MinSpreadingCodeLevel(this.IsBase(), this.IsHsdpaEnable());
				m_macMeas.ModFormatUserEntryValue = 
				m_testModelWcdma.GetStandardModFormatUserEntry(spreadingCodeLevel, m_symbolRate.Value, m_codeNumber.Value);
			}
			else
			{
				// Full Auto
				SetModulationSchemeOfChannelAsFullAuto();
			}
		}

		/// <summary>
		/// Converts Sync Type Bts enum into Mac Downlink Sync Type
		/// </summary>
		/// <param name="syncType"> Sync type for BTS </param>
		/// <returns> Downlink Sync Mode For Mac </returns>
		private WcdmaDemodCommon.NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(DemodSyncTypeBs syncType)
		{
			if(syncType == DemodSyncTypeBs.CPICH)
			{
				return WcdmaDemodCommon.NextBopSyncModeDownlinkType.PRIMARY_CPICH;
			}
			else if(syncType == DemodSyncTypeBs.CPICH_A2)
			{
				return WcdmaDemodCommon.NextBopSyncModeDownlinkType.DIVERSITY_CPICH;
			}
			else if(syncType == DemodSyncTypeBs.SCH)
			{
                return WcdmaDemodCommon.NextBopSyncModeDownlinkType.SCH;
			}
			else if(syncType == DemodSyncTypeBs.SYMBOL_BASED)
			{
				return WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYMBOL;
			}
            else if (syncType == DemodSyncTypeBs.TSTD_SCH_A1)
            {
                return WcdmaDemodCommon.NextBopSyncModeDownlinkType.TSTD_SCH_A1;
            }
            else if (syncType == DemodSyncTypeBs.TSTD_SCH_A2)
            {
                return WcdmaDemodCommon.NextBopSyncModeDownlinkType.TSTD_SCH_A2;
            }
            else
			{
                // Unrecognised BS sync types fall back to primary CPICH.
                return WcdmaDemodCommon.NextBopSyncModeDownlinkType.PRIMARY_CPICH;
			}
		}

		/// <summary>
		/// Converts Sync Type Ms enum into Mac Uplink Sync Type
		/// </summary>
		/// <param name="syncType"> Sync type for MS </param>
		/// <returns> Uplink Sync Mode For Mac </returns>
		private WcdmaDemodCommon.NextBopSyncModeUplinkType SyncTypeIdForMacUplink(DemodSyncTypeMs syncType)
		{
			if(syncType == DemodSyncTypeMs.DPCCH)
			{
				// DPCCH sync with the slot format set to auto is passed on as auto sync, not
				// DPCCH.
				if(((SlotFormatType)m_slotFormat.Value) == SlotFormatType.SLOT_FORMAT_AUTO)
				{
                    return WcdmaDemodCommon.NextBopSyncModeUplinkType.AUTO;
				}
				return WcdmaDemodCommon.NextBopSyncModeUplinkType.DPCCH;
			}
			else if(syncType == DemodSyncTypeMs.PRACH_MESSAGE)
			{
                return WcdmaDemodCommon.NextBopSyncModeUplinkType.PRACH;
			}
			else if(syncType == DemodSyncTypeMs.EDPCCH)
			{
				return WcdmaDemodCommon.NextBopSyncModeUplinkType.EDPCCH;
			}
            else
			{
                // Unrecognised MS sync types fall back to DPCCH.
                return WcdmaDemodCommon.NextBopSyncModeUplinkType.DPCCH;
			}
		}
		
		private string GetSlotFormatInText()
		{
			// Initial value is also the result for any sync type other than DPCCH or PRACH
			// message, for example EDPCCH, which falls through the switch untouched.
			string slotFormatInText = "0"; // default to "0" avoid compiler bug generate undefine warning.
			DemodSyncTypeMs syncType = (DemodSyncTypeMs)m_syncTypeMs.Value;
			SlotFormatType slotFormat = (SlotFormatType)m_slotFormat.Value;
			switch (syncType)
			{
			case DemodSyncTypeMs.DPCCH:
				switch (slotFormat)
				{
				case SlotFormatType.SLOT_FORMAT0:
					slotFormatInText = "0";
					break;
				case SlotFormatType.SLOT_FORMAT1:
					slotFormatInText = "1";
					break;
				case SlotFormatType.SLOT_FORMAT2:
					slotFormatInText = "2";
					break;
				case SlotFormatType.SLOT_FORMAT3:
					slotFormatInText = "3";
					break;
				case SlotFormatType.SLOT_FORMAT4:
					slotFormatInText = "4";
					break;
				case SlotFormatType.SLOT_FORMAT5:
					slotFormatInText = "5";
					break;
                case SlotFormatType.SLOT_FORMAT_AUTO:
                    slotFormatInText = "0";
                    break;
                default:
					slotFormatInText = "0";
					break;
				}
				break;
			case DemodSyncTypeMs.PRACH_MESSAGE:
				// for PRACH, set to 1
				slotFormatInText = "1";
				break;
            // EDPCCH has only Slot Format 0(Full Auto) currently
            }

			return slotFormatInText;
		}

		private int GetPrachPreambleSignature()
		{
			bool isAuto = m_prachPreambleSignatureAuto.Value;
            int enteredValue = m_prachPreambleSignature.Value;
            // The value 16 stands for auto; the entered signature is used only when auto is off.
            return isAuto ? 16 : enteredValue;
		}

		private WcdmaEnums.DemodIqBranchType ConvertIqPartSringToEnum(string iqPart)
		{
			if(iqPart == "I_PART")
				return WcdmaEnums.DemodIqBranchType.I_PHASE;
			else if(iqPart == "Q_PART")
				return WcdmaEnums.DemodIqBranchType.Q_PHASE;
            // Any string other than "I_PART" or "Q_PART", including null, maps to combined IQ.
            return WcdmaEnums.DemodIqBranchType.IQ_COMBINED;
        }
        
        private SlotFormatType ConvertSlotFormatStringToEnum(string slotFormat)
		{
			if(slotFormat == "0")
				return SlotFormatType.SLOT_FORMAT0;
			else if(slotFormat == "1")
				return SlotFormatType.SLOT_FORMAT1;
			else if(slotFormat == "2")
				return SlotFormatType.SLOT_FORMAT2;
			else if(slotFormat == "3")
				return SlotFormatType.SLOT_FORMAT3;
			else if(slotFormat == "4")
				return SlotFormatType.SLOT_FORMAT4;
			else
				return SlotFormatType.SLOT_FORMAT5;
		}
		
		/// <summary>
		/// Get External gain
		/// </summary>
		/// <returns>external gain in dB</returns>
		private double GetExternalGain()
		{
            // This ignores the gain selection and dereferences the BTS or MS parameter directly,
            // so that parameter must exist.
            double extGain;
			if(IsBase())
			{
				extGain = m_extGainBTS.Value;
			}
			else
			{
				extGain = m_extGainMS.Value;
			}
			return extGain;
		}

		/// <summary>
		/// This function performs the Auto Attenuation range for instrument 
		/// if the Nominal Power is a number and Internal Atten is selected or
		/// gathers external parameters for combination.
		/// </summary>
		private void AutoAtten()
		{
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value, m_ElecAttenEnable.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_preAdjustAtten.Value, _internalPreampOnOff.Value, m_isAutoRangingEnabled.Value);

			if (autoAttenRequired)
			{
				AttenCombinationType attenCombinationType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenEnable.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_preAdjustAtten.Value);
				DoAutoAttenation(attenCombinationType);

				//Minimize Clipping was pressed
				m_EnforceAutoAtten.Value = false;

                // Both branches update the MAC trigger parameters: from the fresh ranging result
                // when ranging ran, otherwise from the last detected peak power.
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_attenAndMaxPower.PeakPower);
			}
			else
			{
				// Get peakPower from DataDictionary
				double peakPower = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
				TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, peakPower);
			}
		}

		/// <summary>
		/// This function performs the Auto Attenuation range for instrument 
		/// if the Nominal Power is a number and Internal Atten is selected or
		/// gathers external parameters for combination. Resulting attenuation
		/// is stored into the auto calculated attenuation parameters</summary>
		/// <param name="attCombType">Gives the Attenuation Combinations in Enumeration</param>
		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
		    // When auto ranging is off, the MOP never runs. m_attenAndMaxPower then keeps its
		    // previous result, and AutoAtten still reads PeakPower from it.
		    if (!m_isAutoRangingEnabled.Value)
		    {
		        return;
		    }

		    // Settings shared with other threads are read under the data lock. The long Operate
		    // call below runs outside the lock so other threads are not blocked while the
		    // instrument measures.
		    lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				//General Group
				m_autoAttenMop.CentFreq = _centerFrequency.Value;
				m_autoAttenMop.MAttenInitValue = m_MechAtten.Value;

				//IfGain And IfBw
				m_autoAttenMop.IfGainHigh = _ifGainState.Value;
				m_autoAttenMop.InfoBw = _ifBw.Value;

                // Amplitude Adjustment
			    m_autoAttenMop.AmplitudeAdjustment = GetExtGainValue();
				m_autoAttenMop.PeakToMeanRatio = m_peakToMeanRatio.Value;
			}

            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
			m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
			m_autoAttenMop.IfBw = 25e6;
			m_autoAttenMop.IqAcqTime = 0.001;
			m_autoAttenMop.AttenCombination = attCombType;
		    m_autoAttenMop.IsDitherOn = false;
		    m_autoAttenMop.IsPartialCalc = false;
			m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;

            m_attenAndMaxPower = m_autoAttenMop.Operate();

			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				// The computed attenuations are stored only when pre-adjust is on or Minimize
				// Clipping forced the run. Otherwise the results are used only for peak power.
				if(!m_preAdjustAtten.Value.Equals(PreAdjustAttenMethod.OFF) || m_EnforceAutoAtten.Value)
				{
					// Update ElecAtten and MechAtten values
					m_autoCalcElecAtten.Value = m_attenAndMaxPower.EAttenValue;
					m_autoCalcMechAtten.Value = m_attenAndMaxPower.MAttenValue;
				}
			}
		}

		protected void AutoPowerRanging()
		{
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(m_platformDB, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_preAdjustAtten.Value, m_isAutoRangingEnabled.Value);
            if (autoPowerRangingRequired)
			{
				DoAutoPowerRanging();

				//Minimize Clipping was pressed
				m_EnforceAutoAtten.Value = false;

				TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, m_autoPowerRangingResults.PeakPower);
            }
			else
			{
				double peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
				TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, peakPower);
			}
		}

		protected virtual void DoAutoPowerRanging()
		{
			lock(Keysight.SA.Data.DataObject.SyncRoot)
			{
				m_autoPowerRangingMop.GeneralSetup(MeasMode.WCDMA, _centerFrequency.Value, _ifGainState.Value, _ifBw.Value);
				m_autoPowerRangingMop.AcquisitionTime = AUTO_RANGE_DEFAULT_ACQ_TIME;
				m_autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
			}

			m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();

			IDoubleParameter range = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			// Publishes the measured peak power as the auto-calculated input range.
			range.Value = m_autoPowerRangingResults.PeakPower;
		}
        #endregion
        #region Auto FE Gain Change

        /// <summary>
        /// This function performs the Auto FE Gain Change range for instrument 
        /// if the Low/High Gain change is needed as per requirement
        /// </summary>
        protected void AutoFeGain()
        {
            // This only asserts in debug builds. With a null MOP, the property writes below throw.
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
            }
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                //General Group
                m_AutoFeGainMop.CentFreq = _centerFrequency.Value;
                // Auto ranging uses a 25 MHz IF bandwidth
                m_AutoFeGainMop.IfBw = 25e6;

                //IfGain And IfBw
                m_AutoFeGainMop.IfGainHigh = _ifGainState.Value;
                m_AutoFeGainMop.InfoBw = _ifBw.Value;

                m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }

            m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoFeGainMop.IqAcqTime = 0.001;
            m_AutoRangeResults = m_AutoFeGainMop.Operate();

            // The front-end gain and the preamp state are applied from the same ranging result, so
            // both always come from one measurement.
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            // just to update peakpower value
            TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_AutoRangeResults.PeakPower);
        }
        #endregion
		/// <summary>
		/// Only the UE DPCCH case at 15 ksps, code 0, Q phase gets the slot format number. Every
		/// other configuration returns an empty string, so callers must treat empty as "no slot
		/// format to report".
		/// </summary>
		private string GetUplinkDpcchSlotFormatString(int slotFormatUsed)
		{
			// Due to an FPGA issue, the FX0014 board will detect a Q-only signal as an I signal with Ec/Ioc - 3 dB.
			// Workaround for this is to detect I and adjust results to Q dB. Slot format is only known at end
			// of measurement
			if(! this.IsBase() &&  // UE
				(int)m_syncTypeMs.Value == (int)DemodSyncTypeMs.DPCCH && // DPCCH
				m_symbolRate.Value == 15000 && // 15 ksps
				m_codeNumber.Value == 0 && // Code 0
				(WcdmaEnums.DemodIqBranchType)m_iqBranch.Value == WcdmaEnums.DemodIqBranchType.Q_PHASE // Q-Phase
                )
			{
			    return slotFormatUsed.ToString();
			}
			else
			{
			    return "";
			}
		}

		private SAListValue<float> CopyIqRawData()
		{
            // With no raw data, the copy trace is emptied and a single zero sample is returned, so
            // callers always get a non-empty list.
            if (m_macMeas.IqRawDataVr == null)
            {
                m_IQRawDataTrace_Copy.Resize(0);
                return new SAListValue<float>(new float[]{ 0f });
            }
            else
            {
                return BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(
                    (IArraySegmentEx<float>)m_macMeas.IqRawDataVr,
                    (IArraySegmentEx<float>)m_IQRawDataTrace_Copy);
            }
        }

		private WcdmaDemodCommon.UplinkDpchConfigType GetUplinkDpchConfigForMac(UplinkDpchConfigType uplinkConfigType)
		{
			switch (uplinkConfigType)
			{
				case UplinkDpchConfigType.UL_DPCH_CONF1:
					return WcdmaDemodCommon.UplinkDpchConfigType.UlDpchConf1;
				case UplinkDpchConfigType.UL_DPCH_CONF2_W_DPDCH:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UlDpchConf2WDpdch;
				case UplinkDpchConfigType.UL_DPCH_CONF2_WO_DPDCH:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UlDpchConf2WoDpdch;
				case UplinkDpchConfigType.UL_DPCH_CONF3:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UlDpchConf3;
				default:
                    // Unknown configurations map to configuration 1.
                    return WcdmaDemodCommon.UplinkDpchConfigType.UlDpchConf1;
			}
		}

		#region Thread Safe APIs
		/// <summary>
		/// Set status for update
		/// </summary>
		public void SetStatusForUpdate()
		{
			m_statusForUpdate = true;
		}

		/// <summary>
		/// Get status for update: true to read data; false to skip reading data
		/// </summary>
		/// <returns></returns>
		public bool GetStatusForUpdate()
		{
			bool status;
			status = m_statusForUpdate;
			// Reading the flag clears it, so each SetStatusForUpdate call yields exactly one true.
			// Unlike the channel-list flag this read and clear is not under a lock, so a set that
			// lands between the read and the clear can be lost.
			m_statusForUpdate = false;
			return status;
		}

		/// <summary>
		/// Set CustomActiveChanneList as changed
		/// </summary>
		public void SetCustomActiveChanneListChanged()
		{
			lock(m_isCustomActiveChanneListChangedLock)
			{
				m_isCustomActiveChanneListChanged = true;
			}
		}
		
		/// <summary>
		/// Get CustomActiveChanneList changed status,
		/// Reset its changed status when retrieve it.
		/// </summary>
		/// <returns></returns>
		public bool GetCustomActiveChanneListChanged()
		{
			// Read and reset happen under one lock, so a concurrent
			// SetCustomActiveChanneListChanged is either reported now or left set for the next
			// call, never dropped.
			lock(m_isCustomActiveChanneListChangedLock)
			{
				bool isCustomActiveChanneListChanged;
				isCustomActiveChanneListChanged = m_isCustomActiveChanneListChanged;
				m_isCustomActiveChanneListChanged = false;
				return isCustomActiveChanneListChanged;
			}
		}

		#endregion

		private WcdmaDemodCommon.DemodBitsPackModeType GetDemodBitsPackModeType(DemodBitsPackModeType packModeScpiVal)
		{
			// Anything other than PACK_MODE1 maps to pack mode 0.
			if (packModeScpiVal == DemodBitsPackModeType.PACK_MODE1)
				return  WcdmaDemodCommon.DemodBitsPackModeType.PACK_MODE_1;
			else
				return  WcdmaDemodCommon.DemodBitsPackModeType.PACK_MODE_0;
		}
	}
}
