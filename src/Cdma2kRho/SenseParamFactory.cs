/*
 * Builds and configures the rho measurement's sense parameters: measurement interval, spectrum
 * inversion, RRC filter and alpha, chip rate, IF gain, multi-channel estimator, long code mask,
 * center frequency and its step, and internal preamp. The constructor creates each parameter
 * object and then calls Initialize. Initialize sets keys, limits and defaults, reading the
 * frequency limits from the platform table. It ends by calling CreateScpiTable, which binds each
 * parameter to its SCPI command; some commands are bound only when the hardware feature is
 * available.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.BackusDsp;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Dsp;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Utils;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using SetParamMessages = BriroDor.Instrument.Shared.SetParamMessages;

namespace BriroDor.Measurements.Cdma2kRho
{
	/// <summary>
	/// Provide settings for RHO parameters
	/// </summary>
	[DesignerCategory("")]
	public class SenseParamFactory : StateFactoryBase
	{
		#region Data Members

		/// <summary>
		/// Inserted after "[:SENSe]:" to form the prefix of the measurement-specific SCPI commands
		/// in CreateScpiTable.
		/// </summary>
		private string m_ScpiName;
		/// <summary>
		/// Platform settings table. Initialize unboxes its FreqMin, FreqMax, BbiqFreqMin,
		/// BbiqFreqMax and BbiqCFDefault entries, and the table is also passed to the center
		/// frequency parameter.
		/// </summary>
		private Hashtable m_Platform;
		/// <summary>
		/// Each of the eight entries doubles the previous one, from 7500 to 960000.
		/// </summary>
		static public readonly double[] symbolRateTableDownlink = new double[]{7500,15000,30000, 60000, 120000, 240000, 480000, 960000};
		/// <summary>
		/// Same doubling as the downlink table but one step higher, from 15000 to 1920000.
		/// </summary>
		static public readonly double[] symbolRateTableUplink = new double[]{15000,30000,60000, 120000, 240000, 480000, 960000, 1920000};
		/// <summary>
		/// Allowed RRC filter alpha values. Its first and last entries set Alpha's minimum of 0.05
		/// and maximum of 0.2, and it backs the explicit sequence used to step and quantize Alpha.
		/// </summary>
		static public readonly double[] filterAlphaTalbe = new double[] { 0.05, 0.1, 0.15, 0.2 };
		private IIntParameter m_MeasInterval;
		private IEnumParameter m_SpectrumInversion;
		private IDoubleParameter m_Alpha;
		private IBooleanParameter m_rrcFilter;
		private IFrequencyParameter m_ChipRate;
		private IBooleanParameter m_IfGain;
		private IBooleanParameter m_IfGainAuto;
		private IBooleanParameter m_MultiChannelEstimator;
		private IDoubleParameter m_LongCodeMaskMs;

		/// <summary>
		/// One provider serves as Alpha's step, knob and entry quantizer, so all three snap to
		/// values from filterAlphaTalbe.
		/// </summary>
		private ExplicitSequenceProvider m_filterAlphaStep;

		/// <summary>
		/// Holds a separate frequency sub-parameter per signal input, fetched with GetFreqParm in
		/// Initialize.
		/// </summary>
		private InputFreqSetParameter m_CenterFreq;
		private IFrequencyParameter m_CenterFreqStep;
		private IBooleanParameter m_CenterFreqStepState;
		private IBooleanParameter m_InternalPreamp;
		private IEnumParameter m_InternalPreampBand;
		#endregion Data Members

		#region Construction
		/// <summary>
		/// Every parameter object must exist before Initialize runs, because Initialize sets
		/// properties on each of them.
		/// </summary>
		public SenseParamFactory(Hashtable platform, string scpiName)
			: base("SenseParamFactory")
		{
			m_ScpiName = scpiName;
			m_Platform = platform;

			m_MeasInterval = new IntParameter();

			m_SpectrumInversion = new EnumParameter<SpectrumType>(true, null);
			m_rrcFilter = new BooleanParameter();

			m_Alpha = new DoubleParameter();

			m_ChipRate = new FrequencyParameter();

			m_IfGain = new BooleanParameter();
			m_IfGainAuto = new BooleanParameter();
			m_MultiChannelEstimator = new BooleanParameter();
			m_LongCodeMaskMs = new DoubleParameter();
			m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", m_Platform, "RHO:CF");
			m_CenterFreqStep = new FrequencyParameter();
			m_CenterFreqStepState = new BooleanParameter();

			// Initialize preamp parameters
			m_InternalPreamp = new BooleanParameter();
			// Defaults and enum members details are specified in Initialize()
			m_InternalPreampBand = new EnumParameter<PreampBand>(false, null);
			ExplicitSequence explicitTable = new ExplicitSequence(filterAlphaTalbe);
			m_filterAlphaStep = new ExplicitSequenceProvider(explicitTable);
			Initialize();
		} //Construct

		/// <summary>
		/// Initialize the value for the defined Parameter Storage 
		/// </summary>
		private void Initialize()
		{
			m_MeasInterval.Key = "MeasInterval";
			m_MeasInterval.MaxValue = Constants.NumChipsOfSlot;
			// The minimum is a sixth of a slot: 1536 / 6 = 256 chips.
			m_MeasInterval.MinValue = Constants.NumChipsOfSlot / 6;
			m_MeasInterval.DefaultValue = Constants.NumChipsOfSlot;
			m_MeasInterval.Value = Constants.NumChipsOfSlot;

			m_SpectrumInversion.Key = "Spectrum Inversion";
			m_SpectrumInversion.DefaultValue = SpectrumType.NORMAL;
			m_SpectrumInversion.Value = SpectrumType.NORMAL;

			m_rrcFilter.Key = "RRC Filter";
			m_rrcFilter.DefaultValue = true;
			m_rrcFilter.Value = true;
			m_rrcFilter.SaveRecallType = SCPIStateStorageSubsections.Common;

			m_Alpha.Key = "Alpha";
			m_Alpha.MaxValue = filterAlphaTalbe[filterAlphaTalbe.Length - 1];
			m_Alpha.MinValue = filterAlphaTalbe[0];    // Don't allow 0.0; doesn't appear valid.
			// The default of 0.15 is one of the table values, so it survives quantization
			// unchanged.
			m_Alpha.DefaultValue = 0.15;
			m_Alpha.Value = 0.15;
			m_Alpha.FormatString = "{0:F2}";
			m_Alpha.Accuracy = AccuracyFactory.Fixed(2);
			m_Alpha.StepProvider = m_filterAlphaStep;
			m_Alpha.RpgProvider = m_filterAlphaStep;
			m_Alpha.EntryQuantizer = m_filterAlphaStep;

			m_ChipRate.Key = "Chip Rate";
			// Limits lie about ±10% around the 1228800 Hz default. Step and knob both move in 1000
			// Hz increments, and the value is kept with zero decimal places.
			m_ChipRate.MaxValue = 1351680.0;
			m_ChipRate.MinValue = 1105925.0;
			m_ChipRate.DefaultValue = 1228800.0;
			m_ChipRate.Value = 1228800.0;
			m_ChipRate.FormatString = "{0:A5}Hz";
			m_ChipRate.Accuracy = AccuracyFactory.Fixed(0);
			m_ChipRate.StepProvider = new ConstantStepProvider(1000);
			m_ChipRate.RpgProvider = new ConstantStepProvider(1000);
            
			m_IfGain.Key = "IFGain";
			m_IfGain.DefaultValue = false;
			m_IfGain.Value = false;
			m_IfGainAuto.Key = "IFGainAuto";
			m_IfGainAuto.DefaultValue = false;
			m_IfGainAuto.Value = false;

			m_MultiChannelEstimator.Key = "Multi Channel Estimator";
			m_MultiChannelEstimator.DefaultValue = false;
			m_MultiChannelEstimator.Value = false;

			m_LongCodeMaskMs.FormatString = "{0:A42}";         
			// 4398046511103 is 2^42 − 1, the largest value 42 bits can hold, which matches the 42
			// in the format string.
			m_LongCodeMaskMs.MaxValue = 4398046511103.0;
			m_LongCodeMaskMs.MinValue = 0.0;
			m_LongCodeMaskMs.Accuracy = AccuracyFactory.Fixed(0);
			m_LongCodeMaskMs.Key = "Long Code Mask";

			m_LongCodeMaskMs.DefaultValue = 0;
			m_LongCodeMaskMs.Value = 0;

			// Unboxing requires each entry to be a boxed double; a missing key yields null and the
			// cast throws.
			double freqMin = (double)m_Platform["FreqMin"];
			double freqMax = (double)m_Platform["FreqMax"];
			double bbiqFreqMin = (double)m_Platform["BbiqFreqMin"];
			double bbiqFreqMax = (double)m_Platform["BbiqFreqMax"];
			double bbiqCFDefault = (double)m_Platform["BbiqCFDefault"];

			///
			/// Center Frequency
			///
			m_CenterFreq.Key = "Center Frequency";
			m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
			m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
			m_CenterFreq.FormatString = "{0:A11}Hz";
			m_CenterFreq.SaveRecallType = SCPIStateStorageSubsections.Common;

			// The RF input range is kept 5 Hz inside the platform limits, with a default of 1 GHz.
			IFrequencyParameter _param = m_CenterFreq.GetFreqParm(SignalInput.RFINPUT);
			_param.MaxValue = freqMax - 5.0;
			_param.MinValue = freqMin + 5.0;
			_param.DefaultValue = 1e+009;
			_param.Value = _param.DefaultValue;

			// The BBIQ input uses its own platform limits, also narrowed by 5 Hz on each side, and
			// its own platform default.
			_param = m_CenterFreq.GetFreqParm(SignalInput.BBIQ);
			_param.MaxValue = bbiqFreqMax - 5.0;
			_param.MinValue = bbiqFreqMin + 5.0;
			_param.DefaultValue = bbiqCFDefault;
			_param.Value = _param.DefaultValue;

            ///
            /// Center Frequency STEP
            ///
			m_CenterFreqStep.Key = "Center Frequency Step";
			m_CenterFreqStep.FormatString = "{0:A11}Hz";
			m_CenterFreqStep.FormattedValue = "10.000 MHz";
			m_CenterFreqStep.MaxValue = 10000000000.0;
			m_CenterFreqStep.MinValue = 0.0;
			m_CenterFreqStep.DefaultValue = 5000000.0;
			// Default and value are 5 MHz, while the step range allows 0 to 10 GHz.
			m_CenterFreqStep.Value = 5000000.0;
			m_CenterFreqStep.DisplayName = SoftpanelResources.CFStep;
			m_CenterFreqStep.Accuracy = AccuracyFactory.Complex(11, 0);

			/// Center Frequency Step Auto/Manual
			m_CenterFreqStepState.Key = "Center Frequency Step State";
			m_CenterFreqStepState.FormattedValue = "On";
			m_CenterFreqStepState.DefaultValue = true;
			m_CenterFreqStepState.Value = true;

			m_InternalPreamp.Key = "Internal Preamp";
			m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ControlIsDisabled);
			m_InternalPreamp.DefaultValue = false;
			m_InternalPreamp.Value = false;

			m_InternalPreampBand.Key = "Internal Preamp Band";
			// Only two bands, LOW and FULL, are offered, with LOW as the default.
			m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.LOW, "Low", "LOW", 1,true,true));
			m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.FULL, "Full", "FULL", 2, true, true));
			m_InternalPreampBand.DefaultValue = PreampBand.LOW;
			m_InternalPreampBand.Value = PreampBand.LOW;

			// Create SCPI table
			CreateScpiTable();
		} //Initialize
		/// <summary>
		/// Create the interface for SCPI command and message error
		/// </summary>
		private void CreateScpiTable()
		{
			// For a scpiName of X, for example, Alpha maps to "[:SENSe]:X:ALPHa".
			string cdmaPattern = "[:SENSe]:" + m_ScpiName;

			SetScpiCommand(m_LongCodeMaskMs, cdmaPattern + ":SYNC:LCMask");

			SetScpiCommand(m_SpectrumInversion, cdmaPattern + ":SPECtrum");

			SetScpiCommand(m_rrcFilter, cdmaPattern + ":FILTer[:RRC][:STATe]");

			SetScpiCommand( m_Alpha, 
                cdmaPattern + ":ALPHa" );
			
			SetScpiCommand(m_ChipRate, 
                cdmaPattern + ":CRATe" );

			// When IF gain hardware is absent, both IF gain parameters keep their false defaults
			// but get no SCPI command.
			if (IoUtils.IFGainIsAvailable)
			{
				SetScpiCommand(m_IfGain,
					cdmaPattern + ":IF:GAIN[:STATe]");
				SetScpiCommand(m_IfGainAuto,
					cdmaPattern + ":IF:GAIN:AUTO[:STATe]");
			}

			SetScpiCommand(m_MultiChannelEstimator,
				cdmaPattern + ":MCEStimator");

			// Center frequency registers its own commands, using the pattern given when it was
			// created, instead of going through SetScpiCommand.
			m_CenterFreq.CreateScpi(_scpiExtender);

			// Step commands use a fixed frequency path rather than cdmaPattern, so they do not
			// depend on scpiName.
			SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
			SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");

			// Preamp commands are bound only when the hardware reports an internal preamp;
			// otherwise both preamp parameters just hold their defaults.
			if (IoUtils.InternalPreampAvailable)
			{
				SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
				SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
			}
		} //CreateScpiTable
	#endregion Construction
	} //SenseParamFactory
} //Namespace BriroDor.Measurements.Cdma2kRho
