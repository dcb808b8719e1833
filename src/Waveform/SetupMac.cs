/*
 * Copies the waveform measurement's user settings from a data dictionary onto a hardware
 * acquisition object before an acquisition. The constructor stores the dictionary and
 * configuration flags, then builds a setup assistant with optional amplitude-correction and RF
 * power-range operations. SetMacOnSetup is the main entry point. It writes the general, IF
 * bandwidth, attenuator or front-end gain, IF gain, baseband IQ, trigger, fast capture, diagnostic
 * and DPD settings in a fixed order, then runs the assistant last. ResetMacAfterPredictSettings
 * and AdjustHwAveragingPoints are meant for use after predictive setup calls: the first restores
 * user values, and the second fits hardware time averaging to a sample rate.
 */
using System;
using System.Collections;

using Keysight.Ccl.Api;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Physics;

namespace BriroDor.Measurements.Waveform
{
	/// <summary>
	/// Holds the acquisition object and dictionary given at construction and reuses them on every
	/// setup call, so one instance serves a single measurement.
	/// </summary>
	public class SetupMac
	{
		private BriroDor.MAC.Waveform m_MacMeas;
		private IDataDictionary m_data;
		private IBooleanParameter m_DoYAutoScale_RfEnv;
		private IBooleanParameter m_DoYAutoScale_IQ;
		/// <summary>
		/// Passed to the external gain lookup so that it selects which external gain value applies.
		/// </summary>
		private bool m_useExtGainBtsMs;
		/// <summary>
		/// Gates the fast capture fields in SetupOtherParameters and the SetupFastCapture step in
		/// SetMacOnSetup.
		/// </summary>
		private bool m_FastCaptureSupported;
		private SetupAssistant m_setupAssistant;

		/// <summary>
		/// Reset to zero on each automatic front-end gain run, then filled only when no multiport
		/// adapter is in use; MPARxAmpCorrection is filled only when one is.
		/// </summary>
		public double AmpCorrection { get; set; }
		public double MPARxAmpCorrection { get; set; }
		/// <summary>
		/// Refreshed from the dictionary in SetupFeGainParameters before AutoFeGain reads it.
		/// </summary>
		public MultiportAdapterInputPort MPAdapterGlobalInputPort { get; set; }

		#region FeGain variables
		private IRelativeAmplitudeParameter m_FeGain;
		private IEnumParameter m_FeGainMode;
		/// <summary>
		/// Estimated peak power at the front end, derived from the power range minus corrections
		/// and external gain.
		/// </summary>
		private double m_EstiPeakPower;
		/// <summary>
		/// User RF power range in dBm. SetMacOnSetup also hands it to the trigger setup when RF
		/// input power ranging is available.
		/// </summary>
		private double m_rfPowerRange;
		private double m_CenterFrequency;
		private bool m_useMPAdapter;
		private IBooleanParameter m_MPAdapterPreamp;

		/// <summary>
		/// True when the last automatic front-end gain calculation reported success.
		/// </summary>
		protected bool m_AutoRangeState;
		private AutoFeGain.AutoRangeResults m_AutoRangeResults;
		private AutoFeGain m_AutoFeGainMop;
		#endregion

		#region POR variables
		protected AutoPowerRanging m_AutoPowerRangingMop;
		protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
		protected IAmplitudeParameter m_PeakPower;
		protected IRelativeAmplitudeParameter m_MixerLevelOffset;
		protected IDoubleParameter m_PeakToMeanRatio;
		protected IRFInputPowerRange m_RFInputPowerRange;
		/// <summary>
		/// The initializer is overwritten from the measurement configuration in Initialize.
		/// </summary>
		bool m_UseAutoIFType = true;
		#endregion

		/// <summary>
		/// Initialize must run first because the setup assistant is built from m_MacMeas, which is
		/// null until Initialize assigns it.
		/// </summary>
		public SetupMac(MeasurementBase meas, BriroDor.MAC.Waveform macMeas, IDataDictionary data, Xsa.Measurement.Core.IMeasConfig measConfig)
		{
			Initialize(macMeas, data, measConfig);

			m_setupAssistant = new SetupAssistant(meas, m_MacMeas);
			if (measConfig.SupportAmpcor)
				m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));

			if (measConfig.SupportMPAdapterAmpcor)
				m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_MacMeas.MPAdapterAmpcorHandler));

			if (IoUtils.RFInputPowerRangingAvailable)
				m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
		}

		/// <summary>
		/// AutoFeGain is created only when the hardware offers it; AutoFeGain() checks for the null
		/// case and returns early.
		/// </summary>
		private void Initialize(BriroDor.MAC.Waveform macMeas, IDataDictionary data, Xsa.Measurement.Core.IMeasConfig measurementConfig)
		{
			m_MacMeas = macMeas;
			m_data = data;
			m_useExtGainBtsMs = measurementConfig.UseExtGainBtsMs;
			m_UseAutoIFType = measurementConfig.UseAutoIFType;
			m_FastCaptureSupported = measurementConfig.SupportFastCapture;
			m_DoYAutoScale_RfEnv = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_RfEnv");
			m_DoYAutoScale_IQ = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_IQ");

			m_FeGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			if (IoUtils.AutoFeGainAvailable())
				m_AutoFeGainMop = new AutoFeGain(m_data);
		}

		/// <summary>
		/// The order matters. General and IF settings go first, external gain before front-end
		/// gain, and the assistant runs last so that its operations overwrite anything set earlier.
		/// </summary>
		public void SetMacOnSetup()
		{
			SetupOtherParameters();
			SetupIFBwParameters();

			double rfInputPowerRangeInDbm = m_data.SafeGetValue<double>("WAV_MaxCurPwr");

			// External gain is passed as negative attenuation. AutoFeGain reads this value back,
			// so it must already hold the value for this setup when front-end gain runs
			// below.
			m_MacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);

			// Off uses the manual attenuator and preamp settings. Manual mode writes the user's
			// front-end gain and mode but no attenuation. Any other mode runs automatic front-end gain.
			if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
			{
				// Gain mode Off: the manual mechanical and electrical attenuation and preamp
				// settings apply, and the default power range from WAV_MaxCurPwr is kept.
				SetupAttenParameters();
			}
			else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
			{
				// Automatic gain mode: with power ranging available, the trigger setup receives
				// the user RangeInDbm value that SetupFeGainParameters stored instead of
				// WAV_MaxCurPwr.
				if (IoUtils.AutoFeGainAvailable())
					SetupFeGainParameters();

				if (IoUtils.RFInputPowerRangingAvailable)
					rfInputPowerRangeInDbm = m_rfPowerRange;
			}
			else
			{
				// Manual mode copies the user's front-end gain as is, with no attenuation and no
				// automatic calculation.
				m_FeGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
				m_MacMeas.FeGain = m_FeGain.Value;
				m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
			}

			// IF gain and baseband IQ ranges are set after the front-end path is settled.
			SetupIFGain();

			SetupBbiqRangeParams();

			// The trigger level setup receives the power range chosen above, either WAV_MaxCurPwr
			// or the user range.
			TriggerUtils.SetMacParameters(m_MacMeas, m_data, rfInputPowerRangeInDbm);

			if (m_FastCaptureSupported)
			{
				// This overwrites the raw data format written in SetupOtherParameters with one
				// derived from the format setting and the information bandwidth.
				SetupFastCapture();
			}

			SetupDiagAcqParams();

			// Both Y autoscale requests are cleared on every setup, so they act once per setup.
			m_DoYAutoScale_RfEnv.Value = false;
			m_DoYAutoScale_IQ.Value = false;

			// DPD settings are copied just before the assistant runs.
			SetupDpdParameters();

            // set macMeas after assistant so users code preforms the set last.
            if (m_setupAssistant != null)
                m_setupAssistant.Run();
		}


		/// <summary>
        /// Should be called after all predictive setup calls are made.  Some of these calls change some of the parameters.
        /// This call will set them back to the user values.
        /// </summary>
        public void ResetMacAfterPredictSettings()
		{
			// need to force setup againgoes into predict state to verify values are valid, so some of the values must be set
			m_MacMeas.AcquisitionTime = m_data.SafeGet<ITimeParameter>("WAV_CaptureTime").Value;
			// Predictive calls can leave the IF bandwidth or sample time changed, so the user's
			// prioritized value is written again.
			ResetIFBwOrSampleRate();

            // Recomputes the accumulation period from the restored sample rate and capture time.
            SetupHwAvg();
		}

		/// <summary>
		/// Adjusts the number of hwAveraging points so it lines up with the sampleRate and caps to Physics capacity
		/// Should be called after predictive calls are made.
		/// </summary>
		/// <param name="sampleRate"></param>
		/// <return>True indicates the sampleRate or InfoBw was adjusted</return>
		public bool AdjustHwAveragingPoints(double sampleRate)
		{
			// Stays false when hardware vector averaging is unavailable or the averaging count is
			// 1 or less.
			bool sampleRateClipped = false;

			// Nothing is written to the acquisition object when the current IF path lacks hardware
			// vector averaging.
			if (IFPathStateHelpers.IsHWVectorAverageAvailableForCurPath(m_data))
			{
				int numAccumulations = m_data.SafeGet<IIntParameter>("HwAveraging").Value; // time average "number"
				if (numAccumulations > 1)
				{
					IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

					double timeAverageTime, periodicTimerPeriod; // convenience variables
					var ifDatabase = m_data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
					// The fast capture size of the current IF path is the most points that one
					// accumulation period may hold.
					int fastCaptureSize = (int)ifDatabase.CurrentPath["FastCaptureSize"];

					m_MacMeas.AccumulationMode = AccumulationMode.Interval;
					m_MacMeas.AccumulationCount = numAccumulations;

					// Calculate numAveragingPoints accumulated per trigger
					timeAverageTime = m_data.SafeGet<ITimeParameter>("WAV_CaptureTime").Value;

					// Read from the dictionary as a raw enum value and cast to the trigger source
					// type.
					TriggerSource triggerSource = (BriroDor.Types.TriggerSource)m_data.SafeGet<IEnumParameter>("TriggerSource").Value;

					// Make AveragePeriod as minimum as capture time
					if (triggerSource != TriggerSource.Periodic)
					{
						// Without a periodic trigger, the periodic timer period is forced to the
						// capture time so that one accumulation period spans one capture.
						m_data.SafeGet<ITimeParameter>("Periodic Timer Period").Value = timeAverageTime;
					}

					periodicTimerPeriod = m_data.SafeGet<ITimeParameter>("Periodic Timer Period").Value;

					// Example: a period of 1 ms at 1.5 MHz gives exactly 1500 points and needs no
					// change; at 1.0005 MHz it gives 1000.5 points, and the fractional part forces
					// an adjustment.
					double exactNumAccumPoints = periodicTimerPeriod * sampleRate;
					int numAccumPoints = ConvertUtil.SafeConvertToInt32(exactNumAccumPoints);

					
					// A nonzero remainder means the period does not hold a whole number of samples
					// at this rate.
					double remainder = exactNumAccumPoints - Math.Truncate(exactNumAccumPoints);

					if (numAccumPoints > fastCaptureSize || remainder != 0)
					{
						sampleRateClipped = true;
						double overSampleRatio = ifDatabase.GetOverSampleRatio(sampleRate, true);

						// Capping at the path capacity posts a settings conflict in addition to
						// the advisory below.
						if (numAccumPoints > fastCaptureSize)
						{
							numAccumPoints = fastCaptureSize;
							messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Sample Rate clipped due to Time Average capacity");
						}

						IFrequencyParameter infoBw = m_data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
						// The information bandwidth is derived back from the point count. Example:
						// 1000 points over 1 ms with an oversample ratio of 1.25 gives 800 kHz.
						infoBw.Value = numAccumPoints / (periodicTimerPeriod * overSampleRatio);
						messageService.PostAdvisoryMsg("Sample Rate adjusted for Time Averaging");
					}
					// The period is written in points, whether or not it was adjusted.
					m_MacMeas.AccumulationPeriod = numAccumPoints;
				}
				else
				{
					// Unlike SetupHwAvg, this branch leaves AccumulationPeriod as it was.
					m_MacMeas.AccumulationCount = 1;
					m_MacMeas.AccumulationMode = AccumulationMode.Off;
				}
			}

			// True tells the caller that the information bandwidth was rewritten and the sample
			// rate changed.
			return sampleRateClipped;
		}

		/// <summary>
		/// Copies settings that do not depend on the gain mode, in the order the acquisition object
		/// receives them.
		/// </summary>
		private void SetupOtherParameters()
		{
            if (m_data.SafeGet<IBooleanParameter>("DirectADC").Value)
				m_MacMeas.ADCDirect = true;
			else
				m_MacMeas.ADCDirect = false;

			m_MacMeas.AverageType = (AverageType)m_data.SafeGet<IEnumParameter>("Average Type").Value;
			m_MacMeas.AverageState = m_data.SafeGet<IBooleanParameter>("Average State").Value;
			m_MacMeas.AverageNumber = m_data.SafeGet<IIntParameter>("Average Number").Value;

			// The first averaging setup uses WAV_SampleRate; AdjustHwAveragingPoints can refine it
			// later against an actual sample rate.
			SetupHwAvg();

			m_MacMeas.RFInputImpedance = m_data.SafeGet<IImpedanceParameter>("Impedance").Value;

            AssignOperationUtility.SetupCenterFrequency(m_MacMeas, m_data.SafeGet<IFrequencyParameter>("Center Frequency"));

			m_MacMeas.AcquisitionTime = m_data.SafeGet<ITimeParameter>("WAV_CaptureTime").Value;
			m_MacMeas.PreSelectorOffset = m_data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

			// The preselector and bypass flags are computed by the microwave path helper from
			// dictionary state, not read directly.
			m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
			m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
			m_MacMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(m_data);

			// A true dither setting selects the Minimize level; false turns dither off.
			if (m_data.SafeGet<IBooleanParameter>("WAV_AdcDither").Value)
				m_MacMeas.ADCDither = AdcDither.Minimize;
			else
				m_MacMeas.ADCDither = AdcDither.Off;

            InputOutputUtility.SetOutputValues(m_data, m_MacMeas);
            

			m_MacMeas.VideoDecimation = m_data.SafeGet<IIntParameter>("WAV_VideoDecimation").Value;

			// The LO mode comes from the platform LO mapping, which receives the phase noise
			// option value, the waveform acquisition kind and the configuration's phase noise
			// option table.
			var phaseNoiseOptInt = m_data.SafeGet<IIntParameter>("Phase Noise Opt");
			var platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
			var loMapping = platformDatabase["LOMapping"] as ILoMapping;

			m_MacMeas.LoDither = m_data.SafeGet<IBooleanParameter>("LoDither").Value;
			m_MacMeas.LoMixingMode = m_data.SafeGet<IEnumParameter<BriroDor.Types.ImageShiftMixingLockEnum>>("LoMixingMode").Value;

			Xsa.Measurement.Core.IMeasConfig measConfig = m_data.SafeGet<Xsa.Measurement.Core.IMeasConfig>("MeasConfig");
			var pnoTable = measConfig.PhaseNoiseOptionTable;

			m_MacMeas.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(phaseNoiseOptInt.Value,
				BriroDor.Types.AcquisitionTech.Waveform, 0.0, double.NaN, pnoTable));

			// These fields are copied only on hardware that supports fast capture.
			if (m_FastCaptureSupported)
			{
				m_MacMeas.FastCaptureActivated = m_data.SafeGet<IBooleanParameter>("FastCaptureActivated").Value;
				m_MacMeas.FastCaptureLength = m_data.SafeGet<IInt64Parameter>("FastCaptureLength").Value;
				m_MacMeas.FastCaptureDataFormat = (FastCaptureDataFormatType)m_data.SafeGet<IEnumParameter>("FastCaptureDataFormat").Value;
			}
		}

		/// <summary>
		/// Chooses the IF path type and filter settings, then writes either the IF bandwidth or the
		/// sample time.
		/// </summary>
		private void SetupIFBwParameters()
		{
			if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
				m_MacMeas.ArbitrarySampleRate = true;

			// Manual IF type: several path selections collapse onto each hardware IF type, and any
			// selection not listed falls back to Type10.
			if (!m_UseAutoIFType)
			{
				m_MacMeas.IFTypeAuto = IFAutomationType.Manual;

				switch ((IFPathSelection)m_data.SafeGet<IEnumParameter>("IFPathSelection").Value)
				{
					case IFPathSelection.IFHigh80:
					case IFPathSelection.IFHigh40:
						m_MacMeas.IFType = IFTypes.Type80High; break;
					case IFPathSelection.IFHigh25:
					case IFPathSelection.IFHigh10:
						m_MacMeas.IFType = IFTypes.Type25; break;
					case IFPathSelection.IF140:
					case IFPathSelection.IF50:
					case IFPathSelection.IF10:
						m_MacMeas.IFType = IFTypes.Type50; break;
					case IFPathSelection.PS20:
					case IFPathSelection.PS4:
						m_MacMeas.IFType = IFTypes.Type20; break;
					case IFPathSelection.PS25:
					case IFPathSelection.PS30:
						m_MacMeas.IFType = IFTypes.Type25Low; break;
					default:
						m_MacMeas.IFType = IFTypes.Type10; break;
				}
			}
			else
			{
				// Automatic IF type lets the hardware pick the path, with minimum latency as the
				// aim.
				m_MacMeas.IFTypeAuto = IFAutomationType.MinimizeLatency;
			}

			m_MacMeas.ExtendIfFlatness = m_data.SafeGet<IBooleanParameter>("WAV_ExtendIfFlatness").Value;

			ResetIFBwOrSampleRate();
			
			m_MacMeas.ChannelFilterBandwidth = m_data.SafeGet<IDoubleParameter>("WAV_ChannelFilterBwRatio").Value;

			ChannelFilterType channelFilterType = (ChannelFilterType)m_data.SafeGet<IEnumParameter>("WAV_IFFilterShape").Value;
			// An active channel filter takes the channel filter shape; otherwise the same setting
			// is mapped to a resolution bandwidth filter type.
			if (IFPathStateHelpers.IsChannelFilterActive(m_data))
				m_MacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(channelFilterType);
			else
				m_MacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(channelFilterType);

			m_MacMeas.PreFilterBW = m_data.SafeGet<IFrequencyParameter>("WAV_PreAdcFilterBw").Value;
			// The filter alpha is written only when the channel filter is active.
			if (IFPathStateHelpers.IsChannelFilterActive(m_data))
				m_MacMeas.ChannelFilterAlpha = m_data.SafeGet<IDoubleParameter>("FilterAlpha").Value;
		}

		/// <summary>
		/// Exactly one of IFBW and SampleTime is given a value, and the other is set to zero, so
		/// the acquisition object uses whichever the user prioritized.
		/// </summary>
		private void ResetIFBwOrSampleRate()
		{
			if (m_data.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate").Value)
			{
				double sampleRate = m_data.SafeGet<IFrequencyParameter>("WAV_SampleRate").Value;
				// The sample rate is converted to a sample interval before it is written as
				// SampleTime.
				double sampleRateNano = IFBwUtilities.GetSampleInterval(sampleRate);

				m_MacMeas.IFBW = 0;
				m_MacMeas.SampleTime = sampleRateNano;
			}
			else
			{
				double infoBw = m_data.SafeGet<IFrequencyParameter>("WAV_InfoBw").Value;

				m_MacMeas.SampleTime = 0;
				m_MacMeas.IFBW = infoBw;
			}
		}

		/// <summary>
		/// Example: 1 ms capture time at 10 MHz gives 10000 points; 1.0005 ms gives 10005; a
		/// fractional product such as 1000.5 is floored to 1000.
		/// </summary>
		private void SetupHwAvg()
		{
			int numAccumulations = m_data.SafeGet<IIntParameter>("HwAveraging").Value; // time average "number"
			if (numAccumulations > 1)
			{
				m_MacMeas.AccumulationCount = numAccumulations;
				m_MacMeas.AccumulationMode = AccumulationMode.Interval;

				// Calculate numAveragingPoints accumulated per trigger
				double sampleRate = m_data.SafeGet<IFrequencyParameter>("WAV_SampleRate").Value;
				double timeAverageTime = m_data.SafeGet<ITimeParameter>("WAV_CaptureTime").Value;
				double exactNumAccumPoints = timeAverageTime * sampleRate;
				int numAccumPoints = (int)(Math.Floor(exactNumAccumPoints));
				m_MacMeas.AccumulationPeriod = numAccumPoints;
			}
			else
			{
				// With a count of 1 or less, averaging is switched off and the count and period
				// are both reset to 1.
				m_MacMeas.AccumulationCount = 1;
				m_MacMeas.AccumulationPeriod = 1;
				m_MacMeas.AccumulationMode = AccumulationMode.Off;
			}
		}

		private void SetupAttenParameters()
		{
			m_MacMeas.MechAttenuation = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
			m_MacMeas.ElecAttenuation = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
			m_MacMeas.ElecAttBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;

            IRelativeAmplitudeParameter secondInputAttenParam = m_data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");

			// Second input attenuation is written only when that parameter is enabled; otherwise
			// the previous value stays.
			if (secondInputAttenParam.Enabled)
				m_MacMeas.SecondInputAttenuation = secondInputAttenParam.Value;

			var preampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
			var preampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

			// The preamp is off when its state is false, or when the band is neither Low nor Full.
			if (preampState.Value)
			{
				var preampScpi = (PreampBand)preampBand.Value;
				switch (preampScpi)
				{
					case PreampBand.Low: m_MacMeas.PreAmpMode = PreAmpMode.Low; break;
					case PreampBand.Full: m_MacMeas.PreAmpMode = PreAmpMode.Full; break;
					default: m_MacMeas.PreAmpMode = PreAmpMode.Off; break;
				}
			}
			else
			{
				m_MacMeas.PreAmpMode = PreAmpMode.Off;
			}
		}

		/// <summary>
		/// Loads the inputs AutoFeGain needs, runs it, which writes the gain back into the
		/// dictionary, then copies the resulting gain and mode to the acquisition object.
		/// </summary>
		private void SetupFeGainParameters()
		{
			m_FeGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
			m_rfPowerRange = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
			m_useMPAdapter = m_data.SafeGet<IBooleanParameter>("Multiport Adapter Used").Value;
			m_MPAdapterPreamp = m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
			MPAdapterGlobalInputPort = (MultiportAdapterInputPort)m_data.SafeGet<IEnumParameter>("Multiport Adapter Input Port").Value;

			AutoFeGain();

			m_MacMeas.FeGain = m_FeGain.Value;
			m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
		}

		/// <summary>
		/// The estimated peak is range minus amplitude correction minus external gain. Example: a 0
		/// dBm range, a 1.5 dB correction and 10 dB external gain give -11.5 dBm.
		/// </summary>
		private void AutoFeGain()
		{
			RfInputPort rfInputPort = (RfInputPort)m_data.SafeGet<IEnumParameter>("RF Input Port").Value;

			AmpCorrection = 0;
			MPARxAmpCorrection = 0;
			// Only one correction source applies per run: the RF input port corrections, or the
			// multiport adapter port corrections.
			if (!m_useMPAdapter)
			{
				var ampCors = new AmplitudeCorrections();
				AmpCorrection = ampCors.GetAmplitudeCorrection(m_MacMeas.CenterFrequency, rfInputPort);
			}
			else
			{
				MPAdapterAmplitudeCorrections mpACors = new MPAdapterAmplitudeCorrections();
				MultiportAdapterInputPort inputPort = MPAdapterGlobalInputPort;
				MPARxAmpCorrection = mpACors.GetMPAdapterAmplitudeCorrection(m_MacMeas.CenterFrequency, inputPort);
			}

			double totalAmpcor = AmpCorrection + MPARxAmpCorrection;
			// ExternalAtten holds negative external gain, set in SetMacOnSetup before this runs,
			// so negating it gives the gain in dB.
			double extPad = -m_MacMeas.ExternalAtten;
			m_EstiPeakPower = m_rfPowerRange - totalAmpcor - extPad;

			m_CenterFrequency = m_data.SafeGet<IDoubleParameter>("Center Frequency").Value;

			// If the helper is missing, the corrections and estimate are still stored, but the
			// front-end gain and preamp parameters stay unchanged.
			if (m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop in WaveformMeas.",
					m_AutoFeGainMop != null);
				return;
			}

			// The center frequency and gain calculation happen under the shared data lock, so the
			// frequency used belongs to the same calculation.
			lock (DataObject.SyncRoot)
			{
				m_AutoFeGainMop.CentFreq = m_CenterFrequency;
				m_AutoRangeResults = m_AutoFeGainMop.CalcFeGain(m_EstiPeakPower);
			}

			// The results go back into the dictionary parameters. The caller then copies the gain
			// to the acquisition object, and the preamp state stays in the dictionary.
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
			m_AutoRangeState = m_AutoRangeResults.RangeSuccess;
		}

		private void SetupBbiqRangeParams()
		{
			IEnumParameter iRangeParam = m_data.SafeGet<IEnumParameter>("BBIQ I Range");
			IEnumParameter qRangeParam = m_data.SafeGet<IEnumParameter>("BBIQ Q Range");

			// The range enums are cast directly; no mapping is applied.
			m_MacMeas.BbiqIRange = (BbiqGainRange)iRangeParam.Value;
			m_MacMeas.BbiqQRange = (BbiqGainRange)qRangeParam.Value;
		}

		private void SetupIFGain()
		{
			IEnumParameter ifGainParam = m_data.SafeGet<IEnumParameter>("WAV_IFGain");
			IRelativeAmplitudeParameter ifGainOffsetParam = m_data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset");

			// Unrecognized values fall through to Autorange along with Autorange itself.
			switch ((AutoIfGainState)ifGainParam.Value)
			{
				case AutoIfGainState.High:
					m_MacMeas.IFGainState = IFGainState.High;
					break;
				case AutoIfGainState.Low:
					m_MacMeas.IFGainState = IFGainState.Low;
					break;
				case AutoIfGainState.Autorange:
				default:
					m_MacMeas.IFGainState = IFGainState.Autorange;
					break;
			}

			// The offset is copied whatever IF gain state was chosen.
			m_MacMeas.IFGainOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("IFGainOffset").Value;
		}

		private void SetupFastCapture()
		{
			m_MacMeas.FastCaptureActivated = m_data.SafeGet<IBooleanParameter>("FastCaptureActivated").Value;
			m_MacMeas.FastCaptureLength = m_data.SafeGet<IInt64Parameter>("FastCaptureLength").Value;

			IEnumParameter fastCaptureDataFormatParam = m_data.SafeGet<IEnumParameter>("FastCaptureDataFormat");
			IFrequencyParameter infoBwParam = m_data.SafeGet<IFrequencyParameter>("WAV_InfoBw");

			// The format is derived from both the format setting and the information bandwidth,
			// not taken from the setting alone.
			m_MacMeas.FastCaptureDataFormat = FastCaptureCommon.GetFastCaptureDataFormat(fastCaptureDataFormatParam, infoBwParam);
		}

		private void SetupDiagAcqParams()
		{
			// The diagnostic data source settings are read through shared name constants, not
			// literal keys.
			m_MacMeas.DataSourceLocationType = (LocationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
			m_MacMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
			m_MacMeas.DataSourceSimulationType = (SimulationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
		}
		
		private void SetupDpdParameters()
		{
			// The four DPD settings are copied as they are, with no range checks here.
			m_MacMeas.DpdEnable = m_data.SafeGet<IBooleanParameter>("dpdEnable").Value;
			m_MacMeas.DpdLutSize = m_data.SafeGet<IIntParameter>("dpdLutSize").Value;
			m_MacMeas.DpdLutPolynomialOrderAmAm = m_data.SafeGet<IIntParameter>("dpdLutPolynomialOrderAmAm").Value;
			m_MacMeas.DpdLutPolynomialOrderAmPm = m_data.SafeGet<IIntParameter>("dpdLutPolynomialOrderAmPm").Value;
		}

	}
}
