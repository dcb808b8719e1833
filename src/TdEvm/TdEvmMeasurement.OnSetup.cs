/*
 * Prepares a TD-SCDMA EVM measurement before acquisition. OnSetup posts or clears a
 * settings-conflict message, copies output values, and then picks a front-end level routine: auto
 * attenuation, auto power ranging or auto front-end gain. The peak power that routine returns goes
 * into the trigger MAC parameters. Each auto routine loads its measurement operation while holding
 * DataObject.SyncRoot, runs Operate outside the lock, and writes the results back into the data
 * dictionary or parameters. The Fill helpers flatten per-code-channel settings, stored with a
 * stride of 16 per level, into compact arrays of 31 entries (1+2+4+8+16) indexed level by level.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using MeasCoreCommon;
using MeasCore;
using BriroDor.Measurements.TdEvm;

namespace BriroDor.Measurements.TdEvm
{
	public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IMeasurement, IMeasStateMachine, IDataContainer, BriroDor.Serialize.IDataSerializerContainer, IDisposable, IIQCaptureMeasurement
	{
		/// <summary>
		/// Runs on every setup and ends with the base MAC reset, so the flags and MAC values set
		/// here come before that reset.
		/// </summary>
		protected override void OnSetup()
		{
			// Clears the completion flag so a result from an earlier acquisition is not treated as
			// current.
			this.m_acqCompleted = false;
			if (this.m_messageService != null)
			{
				// Analysing the DwPTS or UpPTS slot while the CDP view is selected is reported as
				// a settings conflict. Any other combination clears the message line, so a stale
				// conflict message does not stay up after the settings change.
				if (((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)this.m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS || (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)this.m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
					&& (ViewSelect)this.m_viewSwitch.Value == ViewSelect.CDPView)
				{
					this.m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetResourceManager(CommonResources.UnableToTuneToSignal), CommonResources.UnableToTuneToSignal, new object[0]);
				}
				else
				{
					this.m_messageService.ClearMsgLine();
				}
			}
			InputOutputUtility.SetOutputValues(this._dataDictionary, this.m_macMeas);
			// This parameter holds the peak power level that is later handed to the trigger setup.
			// It keeps its previous value unless one of the auto routines below overwrites it.
			IDoubleParameter range = base.DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
			if (IoUtils.HwRxCFreqAndPwrRangeSettable())
			{
				// Off runs auto attenuation. Manual leaves range.Value unchanged. Any other mode
				// runs power ranging and then FE gain where each is available. When both are
				// available, the FE gain peak power replaces the ranging result.
				if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off)
				{
					range.Value = this.AutoAtten();
				}
				else if ((ManualAutoOff)this.m_FeGainMode.Value != ManualAutoOff.Manual)
				{
					if (IoUtils.RFInputPowerRangingAvailable)
					{
						range.Value = this.AutoPowerRanging();
					}
					if (IoUtils.AutoFeGainAvailable())
					{
						range.Value = this.AutoFeGain();
					}
				}
				TriggerUtils.SetMacParameters(this.m_macMeas, base.DataDictionary, range.Value);
			}
			else
			{
				// Without a settable receiver range, a fixed -999.0 is passed instead of a
				// measured peak level.
				TriggerUtils.SetMacParameters(this.m_macMeas, base.DataDictionary, -999.0);
			}
			this.m_Requested = true;
			base.ResetMacParametersOnSetup();
		}
		/// <summary>
		/// Returns a fresh peak power only when AttenParamFactory says auto attenuation is needed.
		/// Otherwise it returns the last detected burst peak level that is already stored in the
		/// dictionary.
		/// </summary>
		private double AutoAtten()
		{
			Hashtable platformTable = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			IBooleanParameter attenPresent = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			IBooleanParameter eAttenState = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			IBooleanParameter preAmpState = base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			IEnumParameter preAdj = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			IBooleanParameter enforceAuto = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			bool AutoAttenRequired = AttenParamFactory.AutoAttenRequired(platformTable, attenPresent.Value, eAttenState.Value, enforceAuto.Value, (PreAdjustAttenMethod)preAdj.Value, preAmpState.Value, this.m_isAutoRangingEnabled);
			double peakPower;
			if (AutoAttenRequired)
			{
				AttenCombinationType attenCombination = AttenParamFactory.GetAttenCombinationType(attenPresent.Value, eAttenState.Value, enforceAuto.Value, (PreAdjustAttenMethod)preAdj.Value);
				peakPower = this.DoAutoAttenuation(attenCombination);
				// The enforce flag is consumed here, so a forced auto attenuation happens once
				// until the flag is set again.
				enforceAuto.Value = false;
			}
			else
			{
				peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
			}
			return peakPower;
		}
		/// <summary>
		/// Loads the auto-attenuation operation from the current settings, runs it, and returns its
		/// peak power. The attenuation values it finds are stored only under the pre-adjust rule
		/// below.
		/// </summary>
		private double DoAutoAttenuation(AttenCombinationType attCombType)
		{
			AutoAttenuator.AttenAndMaxPowerValueResult result;
			lock (DataObject.SyncRoot)
			{
				// When the center frequency is an input-frequency set, the primary RF port's
				// frequency is used. Otherwise the plain parameter value is used.
				InputFreqSetParameter inputFreqSetParameter = this.m_centerFreq as InputFreqSetParameter;
				if (inputFreqSetParameter == null)
				{
					this.m_autoAttenMop.CentFreq = this.m_centerFreq.Value;
				}
				else
				{
					this.m_autoAttenMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RfPrimaryPort).Value;
				}
				this.m_autoAttenMop.MAttenInitValue = base.DataDictionary.SafeGetValue<double>("Mechanical Atten");
				this.m_autoAttenMop.IfGainHigh = base.DataDictionary.SafeGetValue<bool>("IFGain");
				this.m_autoAttenMop.IfBw = (double)this.m_platform["MaxIFBW"];
				this.m_autoAttenMop.InfoBw = this.m_infoBw.Value;
				this.m_autoAttenMop.PeakToMeanRatio = base.DataDictionary.SafeGetValue<double>("Peak To Mean Ratio For Standard");
				this.m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(base.DataDictionary, false);
			}
			// These search settings are fixed for this measurement: IQ pairs, average power
			// search, acquisition time 0.005, dither off, full calculation and measured
			// peak-to-mean.
			AcquisitionDataType qdType = AcquisitionDataType.IQPairs;
			PowerSearchModeType averagingMode = PowerSearchModeType.modeAVG;
			double searchTime = 0.005;
			bool isDitherOn = false;
			this.m_autoAttenMop.AcqDataType = qdType;
			this.m_autoAttenMop.PowerSearchMode = averagingMode;
			this.m_autoAttenMop.IqAcqTime = searchTime;
			this.m_autoAttenMop.AttenCombination = attCombType;
			this.m_autoAttenMop.IsDitherOn = isDitherOn;
			this.m_autoAttenMop.IsPartialCalc = false;
			this.m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			// Operate runs outside the lock, so other users of SyncRoot are not held up during the
			// acquisition.
			result = this.m_autoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{
				PreAdjustAttenMethod preAdjust = base.DataDictionary.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
				bool enforceAuto = base.DataDictionary.SafeGetValue<bool>("_EnforceAutoAtten");
				// The auto-calculated electrical and mechanical attenuations are written only when
				// pre-adjust is not Manual or auto is being enforced. With Manual and no
				// enforcement, the stored values stay untouched and only the peak power is
				// returned.
				if (preAdjust != PreAdjustAttenMethod.Manual || enforceAuto)
				{
					base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = result.EAttenValue;
					base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = result.MAttenValue;
				}
			}
			return result.PeakPower;
		}
		/// <summary>
		/// Mirrors AutoAtten, but asks AttenParamFactory whether power ranging is required. When it
		/// is not required, the stored detected burst peak is returned.
		/// </summary>
		private double AutoPowerRanging()
		{
			Hashtable platformTable = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			IEnumParameter preAdj = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			IBooleanParameter enforceAuto = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			bool AutoRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformTable, enforceAuto.Value, (PreAdjustAttenMethod)preAdj.Value, this.m_isAutoRangingEnabled);
			double peakPower;
			if (AutoRangingRequired)
			{
				peakPower = this.DoPowerRanging();
				enforceAuto.Value = false;
			}
			else
			{
				peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
			}
			return peakPower;
		}
		/// <summary>
		/// Seeds the ranging operation with the current RangeInDbm as its starting peak power. The
		/// result is stored in AutoCalcRFInputPowerRange and also returned to the caller.
		/// </summary>
		private double DoPowerRanging()
		{
			InputFreqSetParameter inputFreqSetParameter = this.m_centerFreq as InputFreqSetParameter;
			double centerFreq;
			if (inputFreqSetParameter == null)
			{
				centerFreq = this.m_centerFreq.Value;
			}
			else
			{
				centerFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RfPrimaryPort).Value;
			}
			lock (DataObject.SyncRoot)
			{
				this.m_autoPowerRangingMop.GeneralSetup(MeasMode.TDSCDMA, centerFreq, base.DataDictionary.SafeGetValue<bool>("IFGain"), (double)this.m_platform["MaxIFBW"]);
				this.m_autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
			}
			MeasurementOperation.AutoPowerRanging.AutoRangeResults result = this.m_autoPowerRangingMop.Operate();
			IDoubleParameter paraAutoRangingVaule = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			paraAutoRangingVaule.Value = result.PeakPower;
			return result.PeakPower;
		}
		/// <summary>
		/// Runs the auto front-end gain operation with the same 0.005 IQ acquisition as auto
		/// attenuation. It applies the resulting FE gain and MP adapter preamp state to their
		/// parameters and returns the measured peak power.
		/// </summary>
		private double AutoFeGain()
		{
			double peakPower;
			InputFreqSetParameter inputFreqSetParameter = this.m_centerFreq as InputFreqSetParameter;
			double centerFreq;
			if (inputFreqSetParameter == null)
			{
				centerFreq = this.m_centerFreq.Value;
			}
			else
			{
				centerFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RfPrimaryPort).Value;
			}
			// This is only a debug assertion; a null operation object still reaches the property
			// assignments below.
			AssertUtil.DebugAssert("AutoFeGain", this.m_AutoFeGainMop != null, "m_AutoFeGainMop is null", "");
			lock (DataObject.SyncRoot)
			{
				this.m_AutoFeGainMop.CentFreq = centerFreq;
				this.m_AutoFeGainMop.IfBw = (double)this.m_platform["MaxIFBW"];
				this.m_AutoFeGainMop.IfGainHigh = base.DataDictionary.SafeGetValue<bool>("IFGain");
				this.m_AutoFeGainMop.InfoBw = this.m_infoBw.Value;
				this.m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(base.DataDictionary, false);
			}
			AcquisitionDataType qdType = AcquisitionDataType.IQPairs;
			double searchTime = 0.005;
			this.m_AutoFeGainMop.AcqDataType = qdType;
			this.m_AutoFeGainMop.IqAcqTime = searchTime;
			MeasurementOperation.AutoFeGain.AutoRangeResults result = this.m_AutoFeGainMop.Operate();
			bool rangingSuccess = result.RangeSuccess;
			this.m_FeGain.Value = result.FeGain;
			this.m_MPAdapterPreamp.Value = result.MpaPreAmpState;
			peakPower = result.PeakPower;
			return peakPower;
		}
		/// <summary>
		/// Converts each code channel's modulation-format setting into the integer code stored in
		/// the flat array. Values 1 to 4 become 20, 22, 32 and 34; 0 and any other value become 0.
		/// </summary>
		private void FillModFormatV()
		{
			if (this.m_modeFormatV == null || this.m_modeFormatV.Length != 31)
			{
				this.m_modeFormatV = new int[31];
			}
			// Level i1 holds 1<<i1 channels. They are read from source index i1*16+i2 and written
			// to (1<<i1)-1+i2. Example: i1=2, i2=1 reads entry 33 and writes entry 4.
			for (int i1 = 0; i1 < 5; i1++)
			{
				for (int i2 = 0; i2 < 1 << i1; i2++)
				{
					int mf = (int)this.m_modFormatArray[i1 * 16 + i2].Value;
					switch (mf)
					{
					case 0:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 0;
						break;
					case 1:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 20;
						break;
					case 2:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 22;
						break;
					case 3:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 32;
						break;
					case 4:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 34;
						break;
					default:
						this.m_modeFormatV[(1 << i1) - 1 + i2] = 0;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Builds the 31-entry active-status array in the same level order, with 1 for an active
		/// code channel and 0 otherwise.
		/// </summary>
		private void FillActiveStatusV()
		{
			if (this.m_activeStatusV == null || this.m_activeStatusV.Length != 31)
			{
				this.m_activeStatusV = new int[31];
			}
			for (int i1 = 0; i1 < 5; i1++)
			{
				for (int i2 = 0; i2 < 1 << i1; i2++)
				{
					bool activeStatus = this.m_codeChanStatusArray[i1 * 16 + i2].Value;
					if (activeStatus)
					{
						this.m_activeStatusV[(1 << i1) - 1 + i2] = 1;
					}
					else
					{
						this.m_activeStatusV[(1 << i1) - 1 + i2] = 0;
					}
				}
			}
		}
		/// <summary>
		/// Produces one flag per midamble shift (16 slots), marking shifts used by active code
		/// channels. The array is zeroed first, so flags from earlier calls do not carry over.
		/// </summary>
		private void FillMidShiftV(int maxUser)
		{
			if (this.m_midShiftV == null || this.m_midShiftV.Length != 16)
			{
				this.m_midShiftV = new int[16];
			}
			for (int i1 = 0; i1 < 16; i1++)
			{
				this.m_midShiftV[i1] = 0;
			}
			for (int i1 = 0; i1 < 5; i1++)
			{
				for (int i2 = 0; i2 < 1 << i1; i2++)
				{
					bool activeStatus = this.m_codeChanStatusArray[i1 * 16 + i2].Value;
					int midShift = this.m_midambleShiftNumberArray[i1 * 16 + i2].Value;
					if (activeStatus)
					{
						// Example with maxUser 8: shift 3 sets slot 2, and shift 10 is clamped to
						// slot 7. A shift of 0 or less sets nothing, and with maxUser 0 an
						// out-of-range shift also sets nothing.
						if (midShift < maxUser)
						{
							if (midShift > 0)
							{
								this.m_midShiftV[midShift - 1] = 1;
							}
						}
						else if (maxUser > 0)
						{
							this.m_midShiftV[maxUser - 1] = 1;
						}
					}
				}
			}
		}
		/// <summary>
		/// Copies each code channel's raw midamble shift into the 31-entry level-ordered array.
		/// Unlike FillMidShiftV, it does this whether or not the channel is active.
		/// </summary>
		private void FillMidShiftCodeChannelV()
		{
			if (this.m_midShiftCodeChannelV == null || this.m_midShiftCodeChannelV.Length != 31)
			{
				this.m_midShiftCodeChannelV = new int[31];
			}
			for (int i1 = 0; i1 < 5; i1++)
			{
				for (int i2 = 0; i2 < 1 << i1; i2++)
				{
					int midShift = this.m_midambleShiftNumberArray[i1 * 16 + i2].Value;
					this.m_midShiftCodeChannelV[(1 << i1) - 1 + i2] = midShift;
				}
			}
		}
		/// <summary>
		/// Copies each code channel's phase-rotate setting, cast to float, into the 31-entry
		/// level-ordered array.
		/// </summary>
		private void FillPhaseRotateCodeChannelV()
		{
			if (this.m_phaseRotateCodeChannelV == null || this.m_phaseRotateCodeChannelV.Length != 31)
			{
				this.m_phaseRotateCodeChannelV = new float[31];
			}
			for (int i1 = 0; i1 < 5; i1++)
			{
				for (int i2 = 0; i2 < 1 << i1; i2++)
				{
					float TimeOffset = (float)this.m_phaseRotateNumberArray[i1 * 16 + i2].Value;
					this.m_phaseRotateCodeChannelV[(1 << i1) - 1 + i2] = TimeOffset;
				}
			}
		}
		/// <summary>
		/// Resets every phase-rotate entry to 0, creating the 31-entry array first if it is missing
		/// or the wrong size.
		/// </summary>
		private void ClearPhaseRotateCodeChannelV()
		{
			if (this.m_phaseRotateCodeChannelV == null || this.m_phaseRotateCodeChannelV.Length != 31)
			{
				this.m_phaseRotateCodeChannelV = new float[31];
			}
			for (int i = 0; i < this.m_phaseRotateCodeChannelV.Length; i++)
			{
				this.m_phaseRotateCodeChannelV[i] = 0f;
			}
		}
		/// <summary>
		/// Maps a spreading code length to its level, which is its base-2 logarithm: 1, 2, 4, 8 and
		/// 16 give 0 to 4. Any other length falls back to level 1, the same as length 2.
		/// </summary>
		private int SpreadCodeLengthToCodeLevel(int length)
		{
			int ret;
			switch (length)
			{
			case 1:
				ret = 0;
				break;
			case 2:
				ret = 1;
				break;
			case 4:
				ret = 2;
				break;
			case 8:
				ret = 3;
				break;
			case 16:
				ret = 4;
				break;
			default:
				ret = 1;
				break;
			}
			return ret;
		}
		/// <summary>
		/// TS1 to TS6 are shifted down by 2 from their enum values. DwPTS and UpPTS are shifted up
		/// by 6. Every other slot passes through as its raw enum value.
		/// </summary>
		private int ConvertTimeSlot(StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot timeSlot)
		{
			int ret;
			switch (timeSlot)
			{
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
				ret = (int)timeSlot - 2;
				break;
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS:
			case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS:
				ret = (int)(timeSlot + 6);
				break;
			default:
				ret = (int)timeSlot;
				break;
			}
			return ret;
		}
	}
}
