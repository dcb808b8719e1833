/*
 * Computes attenuation, power range and front-end gain for the SEM measurement, selects the
 * external gain in use, and sets which trigger sources the measurement offers. Preset handling
 * reapplies radio-standard defaults for the current measurement mode and enables the frequency
 * offset unless the input port is the internal source. AutoAtten, AutoPowerRanging and AutoFeGain
 * follow one pattern: fill an operation object from parameters while holding DataObject.SyncRoot,
 * run Operate outside the lock, then write the results to parameters or to the MAC engine.
 * GetReferenceOfExtGains must run before GetExtGainValue or InitializeExtGainEvents can see any
 * gain; until then the external gain reads as 0 dB. Nested helper classes route SCPI numeric
 * suffixes to BTS or MS parameter arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa;
using BriroDor.Graph;
using BriroDor.Physics;


using BriroDor.Vsa.Assets;
using BriroDor.Dsp;
using BriroDor.Measurements.Sem;

using BriroDor.Measurements.Misc;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.UI;
using BriroDor.Serialize;
using Agilent.SAPhysics.ResourceLock;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Sem
{
	public partial class SemMeasurement : BriroDor.Application.MeasurementBase
	{

		#region local parameters
		protected virtual double ChannelSpanValue
		{
			get
			{
                // _radioDeviceIndex picks the entry for the active radio device; m_ChanIntegBW is
                // indexed the same way further down.
                return m_ChanSpan[_radioDeviceIndex.Value].Value;
			}
		}

		#endregion

		#region ContextSwitchEvents

		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);

			// Only SaveRecallTypeArgs whose Type has the Preset bit set get the standard-specific
			// work below; any other event gets just the base preset handling.
			SaveRecallTypeArgs args = e as SaveRecallTypeArgs;
			if ((args == null) || (args.Type & (int)SaveRecallType.Preset) == 0)
			{
				return;
			}

			// SAMS reapplies the radio standard only when one is chosen (not NONE), WiMAXOFDMA
			// always does, and LTE and LTE-Advanced load the FDD preset table for the selected
			// standard; other modes add nothing here.
			switch ((MeasMode)m_measMode.Value)
			{
				case MeasMode.SAMS:
					if ((m_radioStandard != null) &&
						((RadioStandard)m_radioStandard.Value != RadioStandard.NONE))
					{
						DoRadioStandard_ValueChanged();
					}
					break;

				case MeasMode.WiMAXOFDMA:
					DoRadioStandard_ValueChanged();
					break;

				case MeasMode.LTE:
				case MeasMode.LTEAdvanced:
                    SetRadioStdDependentPresetValues(RadioStandardOnSem.GetStandardPresetTableFddLte((LteStandards)RadioStandardType.Value));
                    break;
			}

			// Both parameters must exist. The offset is disabled while the input comes from the
			// internal source, and GetFrequencyOffset then returns 0.
			if (base.DataDictionary.Contains("Frequency Offset") && base.DataDictionary.Contains("Input Port"))
			{
				IFrequencyParameter freqOffsetDataObj = base.DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
				IEnumParameter inputPortDataObj = base.DataDictionary.SafeGet<IEnumParameter>("Input Port");
				freqOffsetDataObj.Enabled = !(inputPortDataObj.Value).Equals(SignalInput.FROMINTERNALSOURCE);
			}
		}
		#endregion

		#region AutoAtten
		/// <summary>
		/// AUTO ATTEN
		/// prepare for auto-atten
		/// if not available, use the current atten settings
		/// else, check the PreAdjustAtten
		/// Preadjust atten not set, and not enforce auto atten, no atten calc
		///     get user atten settings, atten may be a monolith - GetAtten
		///     set atten using these values and turn off electrical atten
		/// </summary>
		protected void AutoAtten()
		{
			// The factory combines platform support, electrical attenuator availability and state,
			// the enforce flag, the pre-adjust method, the internal preamp and the auto-atten
			// switch into a single yes/no.
			bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(_platformDatabase,
				m_ElecAttenAvailable.Value,
				m_ElecAttenOn.Value,
				m_EnforceAutoAtten.Value,
				(PreAdjustAttenMethod)m_PreAdjustAtten.Value,
				m_InternalPreamp.Value,
				m_isAutoAttenEnabled.Value);

			if (autoAttenRequired)
			{
				//to calculate the atten setting, we need to know how the electrical and mechanical attens are combined
				AttenCombinationType attenCombinationType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
					m_ElecAttenOn.Value,
					m_EnforceAutoAtten.Value,
					(PreAdjustAttenMethod)m_PreAdjustAtten.Value);
				
				DoAutoAttenation(attenCombinationType);
				
				// After this, the next call passes false as the enforce input, so a new
				// calculation runs only if the other inputs still require one.
				m_EnforceAutoAtten.Value = false;	// done triggering the auto atten
			}
		}

		/// <summary>
		/// Setup reads the external gain and the active device's channel integration bandwidth
		/// under the lock. Operate runs with the lock released, and the lock is taken again only to
		/// store results.
		/// </summary>
		protected virtual void DoAutoAttenation(AttenCombinationType attCombType)
		{
			// Do Auto Attenation
			lock (DataObject.SyncRoot)
			{
				m_autoAttenMop.GeneralSetup((MeasMode)m_measMode.Value,
					this.CenterFrequencyDataObject.Value,
					m_MechAttenuation.Value,
					m_peakToMeanRatio.Value,
					false,
					GetExtGainValue(),
					m_ChanIntegBW[_radioDeviceIndex.Value].Value);
			}

			AutoAttenuator.AttenAndMaxPowerValueResult results = m_autoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{

				// With NoAdjust selected and no enforcement, the computed values are not stored
				// and the auto-calculated attenuations keep their previous values.
				if (!(m_PreAdjustAtten.Value).Equals(PreAdjustAttenMethod.NoAdjust) ||
					m_EnforceAutoAtten.Value)
				{
					m_AutoCalcElecAtten.Value = results.EAttenValue;
					m_AutoCalcMechAtten.Value = results.MAttenValue;
				}
			}

		}

		#endregion

		#region Auto Power Range and Power Ranging

		/// <summary>
		/// Auto-range power ranging. AutoPowerRanging class is driven by this method.
		/// </summary>
		protected virtual void AutoPowerRanging()
		{
			// Platform support, the enforce flag, the pre-adjust method and the auto-atten switch
			// decide whether a ranging pass is needed.
			bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(_platformDatabase,
				m_EnforceAutoAtten.Value,
				(PreAdjustAttenMethod)m_PreAdjustAtten.Value,
				m_isAutoAttenEnabled.Value);

			if (autoPowerRangingRequired)
			{
				DoPowerRanging();

				m_EnforceAutoAtten.Value = false;	// done triggering the auto atten

				// The MAC is programmed with the peak power measured by the ranging pass. The else
				// branch programs the user's RangeInDbm instead.
				TriggerUtils.SetMacParameters(m_MacMeas, this._dataDictionary, m_AutoPowerRangingResults.PeakPower);
			}
			else
			{
				// Auto-ranging is not required, just program the result to the MAC
				double manualRangeValue = (this.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm")).Value;
				TriggerUtils.SetMacParameters(m_MacMeas, this._dataDictionary, manualRangeValue);
			}
		}
		
		protected virtual void DoPowerRanging()
		{
			// With no power-ranging operation nothing runs, and m_AutoPowerRangingResults keeps
			// whatever it held before.
			if (m_AutoPowerRangingMop != null)
			{
				// Do power ranging
				lock (DataObject.SyncRoot)
				{
					m_AutoPowerRangingMop.GeneralSetup
						((MeasMode)m_measMode.Value,
						this.CenterFrequencyDataObject.Value,
						false,
						m_ChanIntegBW[_radioDeviceIndex.Value].Value);
					// The user's RangeInDbm value seeds PeakPower as the starting point for
					// Operate.
					m_AutoPowerRangingMop.PeakPower = (this.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm")).Value;
				}

				m_AutoPowerRangingResults = m_AutoPowerRangingMop.Operate();

				//populate datadictionary for report purpose
				IDoubleParameter autoCalcRFInputPower = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
				// The measured peak is copied into AutoCalcRFInputPowerRange so reports show the
				// range actually used.
				autoCalcRFInputPower.Value = m_AutoPowerRangingResults.PeakPower;
			}
		}
		#endregion

		#region Auto FE Gain
		// for auto range
		// MPAdapter hijack
		protected void AutoFeGain()
		{
			if (m_AutoFeGainMop == null)
			{
				// The assert is reached with a false condition. The method then returns without
				// touching m_FeGain or the preamp control.
				AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
				return;
			}

			lock (DataObject.SyncRoot)
			{
				m_AutoFeGainMop.GeneralSetup(
					(MeasMode)m_measMode.Value,
					CenterFrequencyDataObject.Value,
					false,
					GetExtGainValue(),
					m_ChanIntegBW[_radioDeviceIndex.Value].Value);
			}

			m_AutoRangeResults = m_AutoFeGainMop.Operate();


			bool autoRangeSucceeded = m_AutoRangeResults.RangeSuccess;
			// Front-end gain and the MPA preamp state are written from the results whether or not
			// RangeSuccess is set.
			m_FeGain.Value = m_AutoRangeResults.FeGain;

            // set UI pre-amp control value.
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
		}
		#endregion

		#region Offset
		protected virtual void CalcOffsetIntegBW()
		{
			// Only the active device's arrays are updated: index 0 writes the BTS arrays and any
			// other index writes the MS arrays. Each offset's integration BW is its resolution BW
			// times its meas BW value; for example, 30 kHz and 5 give 150 kHz.
			for (int i = 0; i < NUM_OF_OFFSETS; ++i)
			{
				if (_radioDeviceIndex.Value == 0)
				{
					m_OffsetIntegBWBTS[i].Value = m_OffsetResolutionBWArrayBTS[i].Value * m_OffsetMeasBWArrayBTS[i].Value;
				}
				else
				{
					m_OffsetIntegBWMS[i].Value = m_OffsetResolutionBWArrayMS[i].Value * m_OffsetMeasBWArrayMS[i].Value;
				}
			}
		}

		/// <summary>
		/// Implement this function in case we are in merge mode, b/c we don't have any
		/// offset setup in merge mode, we just use these 2 frequencies as the start/stop frequency of the merged trace.
		/// </summary>
		void InitMergeTraceParams()
		{
			// The span is split evenly around the center. For example, center 1 GHz and span 10
			// MHz give 995 MHz start and 1005 MHz stop.
			double localspan = this.DataDictionary.SafeGet<IDoubleParameter>("Span").Value;
			double localcenterfreq = CenterFrequencyDataObject.Value;
			m_MergedTraceStartFreq = localcenterfreq - localspan * 0.5;
			m_MergedTraceStopFreq = localcenterfreq + localspan * 0.5;
		}

		#endregion

		#region Trigger
	
		protected virtual void SetSupportedTriggerSource()
		{
            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            string sysAppModel = sysApp.Model;
            // If the model name starts with none of the listed prefixes, EXTERNAL2 is shown but
            // disabled. Support for the listed prefixes is not changed here.
            if (!sysAppModel.StartsWith("E6630") && !sysAppModel.StartsWith("E6640") && !sysAppModel.StartsWith("E6650") && !sysAppModel.StartsWith("M9420") &&!sysAppModel.StartsWith("M9421") ) 
            {
                TriggerUtils.SetMeasurementSupportsTriggerSource(
                                base.DataDictionary, TriggerSource.EXTERNAL2,
                                TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            }

			// Both keys must be present as booleans, because the casts unbox them directly.
			Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			bool rfTrigger = (bool)platformDB["RFBurst Trigger Available"];
			bool timerTrigger = (bool)platformDB["Periodic Timer Available"];
			TriggerUtils.SetMeasurementSupportsTriggerSource(
										base.DataDictionary, TriggerSource.RFBURST,
										rfTrigger);
			TriggerUtils.SetMeasurementSupportsTriggerSource(
										base.DataDictionary, TriggerSource.PERIODIC_TIMER,
										timerTrigger);
			// In WCDMA mode the comms RF burst source is hidden and the comms request source is
			// shown disabled.
			if (this.MeasurementMode == MeasMode.WCDMA)
			{
				TriggerUtils.SetMeasurementSupportsTriggerSource(
					base.DataDictionary, TriggerSource.COMMSRFBURST,
					TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
				TriggerUtils.SetMeasurementSupportsTriggerSource(
					base.DataDictionary, TriggerSource.COMMSRQST,
					TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
			}
		}

		#endregion

		#region ExternalGain
		/// <summary>
		/// get external gain reference from the data dictionary
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			// The 'as' casts leave a field null when its entry has a different type. Every reader
			// below checks each field for null before use.
			m_extGainPreamp = this.DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			m_extGainMS = this.DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			m_extGainBTS = this.DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;

			m_extGainValueSelection = this.DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
		}

		/// <summary>
		/// get current external gain value
		/// </summary>
		/// <returns></returns>
		protected double GetExtGainValue()
		{
			// The selection decides which gain applies: EXT_PREAMP uses the preamp gain, BTS_GAIN
			// uses the BTS gain, and any other value falls through to the MS gain. A selected but
			// null gain gives 0 dB, the same as having no selection.
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.EXT_PREAMP)
				{
					return m_extGainPreamp == null ? 0.0 : m_extGainPreamp.Value;
				}
				else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS_GAIN)
				{
					return m_extGainBTS == null ? 0.0 : m_extGainBTS.Value;
				}
				else
				{
					return m_extGainMS == null ? 0.0 : m_extGainMS.Value;
				}
			}
			return 0.0; //there is no ExtGain, so default to a 0db offset.
		}

		/// <summary>
		/// subsribe to external gain change event
		/// </summary>
		private void InitializeExtGainEvents()
		{
			// Subscription happens only when a selection parameter exists, so without one, gain
			// edits never restart the measurement. Each gain that is null gets no handler.
			if (m_extGainValueSelection != null)
			{
				if (m_extGainPreamp != null)
				{
					this.m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
				}
				if (m_extGainMS != null)
				{
					this.m_extGainMS.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
				}
				if (m_extGainBTS != null)
				{
					this.m_extGainBTS.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
				}
			}
		}

		private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
		{
			//restart the measurement when the extGainPreamp changed
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.EXT_PREAMP)
			{
				AbortAndRestart();
			}
		}

		/// <summary>
		/// Event handler when value of Gain(MS) is modified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExtGainMs_ValueChanged(object sender, EventArgs e)
		{//restart the measurement when the extGainMS changed
			// The restart happens only when MS gain is the selected source.
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MS_GAIN)
			{
				AbortAndRestart();
			}
		}

		private void ExtGainBts_ValueChanged(object sender, EventArgs e)
		{//restart the measurement when the extGainBTS changed
			// The restart happens only when BTS gain is the selected source.
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS_GAIN)
			{
				AbortAndRestart();
			}
		}

		private double GetFrequencyOffset()
		{
			// The offset is 0 when the parameter is missing or disabled, for example after a
			// preset with the internal source as input.
			double freqOffset = 0.0;
			if (base.DataDictionary.Contains("Frequency Offset"))
			{
				IFrequencyParameter freqOffsetDataObj = base.DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
				if (freqOffsetDataObj.Enabled)
				{
					freqOffset = freqOffsetDataObj.Value;
				}
			}
			return freqOffset;
		}
		#endregion

		protected override void SwappedIn()
		{
			base.SwappedIn();

			// After the base swap-in, the valid microwave path settings are recomputed from the
			// implemented-path table.
			Hashtable multiPath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, multiPath);

			// Tracking state of the local-parameter events is refreshed only in SAMS mode.
			if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
			{
				_escMeasLocalParamEvents.UpdateTrackingState();
			}
		}

		protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
		{
			requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
			// A null list from the base is replaced, so callers always receive a non-null list to
			// extend.
			if (requiredPhysicsResourceList == null)
			{
				requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
			}

            // When image protection is on, acquire the baseband
            if (this.UseStandardPhysicsLocks && _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value)
            {
                IEnumParameter iFPathVal = _dataDictionary.SafeGet<IEnumParameter>("ImageProtect");
                if ((iFPathVal.Value).Equals(SWPreselectionEnum.ON))
                {
                    requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.Baseband);
                }
            }            


			return requiredPhysicsResourceList;
		}

		/// <summary>
		/// get referece of the wrapped MAC measurement engine
		/// </summary>
		public BriroDor.MAC.Sem MacMeas
		{
			get{return m_MacMeas;}
		}

		/// <summary>
		/// This is a static array of data-dictionary key names covering frequency, attenuation,
		/// input, trigger, averaging, detector, channel, offset, scale and sweep settings. It is
		/// shared by all instances and derived classes.
		/// </summary>
		static protected string[] MeasResultKeys = new string[] {
																"Center Frequency",
																"Span",
																"Radio Device",
																"TotalAtten",
																"Electrical Atten Bypass",
																"Electrical Atten",
																"Electrical Atten Auto",
																"Electrical Atten State",
																"Mechanical Atten",
																"Mechanical Atten Auto",
																"Input Port",
																"FrontEnd Gain",
																"FrontEnd Gain Mode",
																"Internal Preamp",
																"Internal Preamp Band",
																"Internal Preamp Mode",
																"PreampHighBandGainDb",
																"PreampLowBandGainDb",
																"TriggerSource",
																"Video Trigger Delay",
																"Video Trigger Delay State",
																"Video Trigger Level",
																"Video Trigger Slope",
																"Line Trigger Delay",
																"Line Trigger Delay State",
																"Line Trigger Level",
																"Line Trigger Slope",
																"External1 Trigger Delay",
																"External1 Trigger Delay State",
																"External1 Trigger Level",
																"External1 Trigger Slope",
																"External2 Trigger Delay",
																"External2 Trigger Delay State",
																"External2 Trigger Level",
																"External2 Trigger Slope",
																"RFBurst Trigger Delay",
																"RFBurst Trigger Delay State",
																"RFBurst Trigger Level Abs",
																"RFBurst Trigger Level Rel",
																"RFBurst Trigger Level Type",
																"RFBurst Trigger Slope",
																"Periodic Timer Offset",
																"Periodic Timer Period",
																"Periodic Timer Sync Source",
																"Periodic Timer Trigger Delay",
																"Periodic Timer Trigger Delay State",
																"Automatic Trigger Time",
																"Automatic Trigger Time State",
																"Trigger Holdoff",
																"Trigger Holdoff State",
																"IFGain",
																"IFGainAuto",
																"SemAverageNumber",
																"SemAverageState",
																"RrcFilter",
																"FilterAlpha",
																"ChannelDetector",
																"OffsetDetector",
																"ChannelDetectorState",
																"OffsetDetectorState",
																"ViewSelection",
																"ChanIntegBW",
																"ChanSpan",
																"ChanSweepTime",
																"ChanSweepTimeAuto",
																"ChanResBW",
																"ChanResBWAuto",
																"ChanVideoBW",
																"ChanVideoBWAuto",
																"ChanVbwRbwRatio",
																"ChanVbwRbwRatioAuto",
																"PowerReference",
																"PSDReference",
																"PeakReference",
																"ChanPwrRefAuto",
																"OffsetStateBTS",
																"OffsetStateMS",
																"OffsetStartFrequencyBTS",
																"OffsetStartFrequencyMS",
																"OffsetStopFrequencyBTS",
																"OffsetStopFrequencyMS",
																"OffsetSideBTS",
																"OffsetSideMS",
																"OffsetSweepTimeBTS",
																"OffsetSweepTimeMS",
																"OffsetSweepTimeAutoBTS",
																"OffsetSweepTimeAutoMS",
																"OffsetResolutionBWBTS",
																"OffsetResolutionBWMS",
																"OffsetResolutionBWAutoBTS",
																"OffsetResolutionBWAutoMS",
																"OffsetMeasBWBTS",
																"OffsetMeasBWMS",
																"OffsetVideoBWBTS",
																"OffsetVideoBWMS",
																"OffsetVideoBWAutoBTS",
																"OffsetVideoBWAutoMS",
																"OffsetVbwRbwRatioBTS",
																"OffsetVbwRbwRatioMS",
																"OffsetVbwRbwRatioAutoBTS",
																"OffsetVbwRbwRatioAutoMS",
																"OffsetLimitAbsStartBTS",
																"OffsetLimitAbsStartMS",
																"OffsetLimitAbsStopBTS",
																"OffsetLimitAbsStopMS",
																"OffsetLimitAbsStopBTS",
																"OffsetLimitAbsStopMS",
																"OffsetLimitRelStartBTS",
																"OffsetLimitRelStartMS",
																"OffsetLimitRelStopBTS",
																"OffsetLimitRelStopMS",
																"OffsetLimitFailMaskBTS",
																"OffsetLimitFailMaskMS",
																"XScaleRefFreq",
																"XScalePerDiv",
																"XScaleRefPos",
																"XScaleAuto",
																"ViewSpan",
																"ViewCenterFreq",
																"YRefValue",
																"YScalePerDiv",
																"YAutoScaling",
																"Sweep Type",
																"ChanSweepTypeAuto",
																"OffsetSweepTypeBTS",
																"OffsetSweepTypeMS",
																"OffsetSweepTypeAutoBTS",
																"OffsetSweepTypeAutoMS",
																"MeasAllRefCarriers",
																"RefAverageType",
																"OffsetAverageType"
																};
	/// <summary>
	/// Maps one SCPI command and query onto a pair of enum parameter arrays. A numeric suffix of 2
	/// or higher selects the MS array, and any lower suffix, including 0 and negatives, selects the
	/// BTS array. Arrays are looked up by name on every call, so the dictionary is read at command
	/// time, not at construction.
	/// </summary>
	private class EnumParameterArrayWithNumericSufficsScpiDelegates<T>
	{
		private readonly IDataDictionary _data;
		private readonly string _nameStringBts;
		private readonly string _nameStringMs;

		public Action<int, ListValue> CommandDelegate;
		public Func<int, ListValue> QueryDelegate;

		public EnumParameterArrayWithNumericSufficsScpiDelegates(IDataDictionary data,
																string nameStringBts,
																string nameStringMs)
		{
			_data = data;
			_nameStringBts = nameStringBts;
			_nameStringMs = nameStringMs;
			// The public delegate fields are bound to the private handlers here. Callers register
			// these fields rather than the methods.
			CommandDelegate = EnumCommand;
			QueryDelegate = EnumQuery;
		}

		private void EnumCommand(int numericSuffix, ListValue values)
		{
			string nameString = GetNameString(numericSuffix);

			IEnumParameterArray param = _data.SafeGet<IEnumParameterArray>(nameString);

			// Only the overlap is written. A 3-item list sent to a 5-element array sets elements 0
			// to 2 and leaves 3 and 4 unchanged; extra list items beyond the array size are
			// ignored.
			int end = Math.Min(values.Length, param.Size);

			for (int index = 0; index < end; index++)
			{
				param[index].Value = (T)values[index];
			}
		}

		private ListValue EnumQuery(int numericSuffix)
		{
			string nameString = GetNameString(numericSuffix);

			IEnumParameterArray param = _data.SafeGet<IEnumParameterArray>(nameString);

			// A query returns every element of the selected array, whatever length the last
			// command list had.
			T[] values = new T[param.Size];

			for (int index = 0; index < values.Length; index++)
			{
				values[index] = (T)param[index].Value;
			}

			return new ListValue(values);
		}

		private string GetNameString(int numericSuffix)
		{
			string nameString = _nameStringBts;
			// Example: suffix 1 gives the BTS name, and suffixes 2 and 3 both give the MS name.
			if (numericSuffix >= 2)
			{
				nameString = _nameStringMs;
			}
			return nameString;
		}
	}


	/// <summary>
	/// Boolean counterpart of the enum helper. It uses the same suffix rule, 2 or higher for MS and
	/// lower for BTS, and the same partial-write behaviour.
	/// </summary>
	private class BoolParameterArrayWithNumericSufficsScpiDelegates
	{
		private readonly IDataDictionary _data;
		private readonly string _nameStringBts;
		private readonly string _nameStringMs;

		public Action<int, ListValue> CommandDelegate;
		public Func<int, ListValue> QueryDelegate;

		public BoolParameterArrayWithNumericSufficsScpiDelegates(IDataDictionary data,
																string nameStringBts,
																string nameStringMs)
		{
			_data = data;
			_nameStringBts = nameStringBts;
			_nameStringMs = nameStringMs;
			CommandDelegate = BoolStateCommand;
			QueryDelegate = BoolStateQuery;
		}

		private void BoolStateCommand(int numericSuffix, ListValue values)
		{
			string nameString = GetNameString(numericSuffix);

			IBooleanParameterArray param = _data.SafeGet<IBooleanParameterArray>(nameString);

			// As with enums, list items beyond the array size are dropped and elements beyond the
			// list keep their values.
			int end = Math.Min(values.Length, param.Size);

			for (int index = 0; index < end; index++)
			{
				param[index].Value = (bool)values[index];
			}
		}

		private ListValue BoolStateQuery(int numericSuffix)
		{
			string nameString = GetNameString(numericSuffix);

			IBooleanParameterArray param = _data.SafeGet<IBooleanParameterArray>(nameString);

			// A query returns the full array, sized from the parameter's current Size.
			bool[] values = new bool[param.Size];

			for (int index = 0; index < values.Length; index++)
			{
				values[index] = param[index].Value;
			}

			return new ListValue(values);
		}

		private string GetNameString(int numericSuffix)
		{
			string nameString = _nameStringBts;
			if (numericSuffix >= 2)
			{
				nameString = _nameStringMs;
			}
			return nameString;
		}
	}

        /// <summary>
        /// Pairs an offset parameter array with a list parameter. Both references are stored as
        /// given, null included, and are set only by the constructor.
        /// </summary>
        public class OffsetDefaultsParams
        {
            private IParameterArray _offsetParameterArray;
            private IListParameter _offsetListArray;

            public OffsetDefaultsParams(IParameterArray offsetParameterArray, IListParameter offsetListArray)
            {
                _offsetParameterArray = offsetParameterArray;
                _offsetListArray = offsetListArray;
            }

            public IParameterArray OffsetParameterArray
            {
                get { return _offsetParameterArray; }
            }

            public IListParameter OffsetListArray
            {
                get { return _offsetListArray; }
            }
        }
	}


	/// <summary>
	/// Carries the requested RefreshType in a public field set by the constructor.
	/// </summary>
	public class RefreshEventArgs : EventArgs
	{
		public RefreshType _refreshType;

		public RefreshEventArgs(RefreshType type)
		{
			_refreshType = type;
		}
	}

	/// <summary>
	/// Carries a single pass/fail flag in a public field set by the constructor.
	/// </summary>
	public class PassFailResultEventArgs : EventArgs
	{
		public bool _passFail;

		public PassFailResultEventArgs(bool passFail)
		{
			_passFail = passFail;
		}
	}
}
