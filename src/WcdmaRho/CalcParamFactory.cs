/*
 * Sets up the calculation parameters of the WCDMA Rho measurement: a slot offset, pass/fail limits
 * for RMS and peak EVM, rho, peak code domain error, frequency error and CPICH power, and switches
 * for I/Q offset, the active set threshold and DTX/burst detection. The constructor creates every
 * parameter object and then calls Initialize and CreateScpiCommands, in that order. Initialize
 * gives each parameter its key, range, default, starting value, display format and step sizes.
 * CreateScpiCommands then binds the parameters to command paths under ":CALCulate:" followed by
 * the given measurement name.
 */
using System.Collections;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.WcdmaRho
{
	/// <summary>
	/// WCDMA Rho Create Calculate Parameters Settings
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class CalcParamFactory : StateFactoryBase
	{
		/// <summary>
		/// Offset in whole slots, limited to 0 through 14 by Initialize.
		/// </summary>
		IIntParameter m_MeasOffset;
		/// <summary>
		/// Takes its range, default and starting value from m_MeasOffset, and CreateScpiCommands
		/// gives it no command path.
		/// </summary>
		IIntParameter m_MeasOffsetLastLook;
		IDoubleParameter m_RmsEvmLimit;
		IDoubleParameter m_PeakEvm;
		IDoubleParameter m_RhoLimit;
		IRelativeAmplitudeParameter m_PeakCde;
		IFrequencyParameter m_FrequencyError;
		IRelativeAmplitudeParameter m_CpichReference;
		IRelativeAmplitudeParameter m_CpichTolerance;
		IBooleanParameter m_EvmResultIqOffset;
		IRelativeAmplitudeParameter m_ActiveSetThreshold;
		IBooleanParameter m_ActiveSetThresholdAuto;
		IBooleanParameter m_DtxBurstDetect;

		/// <summary>
		/// Constructor
		/// </summary>
		public CalcParamFactory(Hashtable platform, string scpiName) : base("CalcParamFactory")
		{
			m_MeasOffset = new IntParameter();
			m_MeasOffsetLastLook = new IntParameter();
			m_RmsEvmLimit = new DoubleParameter();
			m_PeakEvm = new DoubleParameter();
			m_RhoLimit = new DoubleParameter();
			m_PeakCde = new RelativeAmplitudeParameter();
			m_FrequencyError = new FrequencyParameter();
			m_CpichReference = new RelativeAmplitudeParameter();
			m_CpichTolerance = new RelativeAmplitudeParameter();
			m_EvmResultIqOffset = new BooleanParameter();
			m_ActiveSetThreshold = new RelativeAmplitudeParameter();
			m_ActiveSetThresholdAuto = new BooleanParameter();
			m_DtxBurstDetect = new BooleanParameter();

			// Fills in ranges and defaults before the parameters are bound to their command paths.
			Initialize();
			CreateScpiCommands(scpiName);
		}

		void Initialize()
		{
			m_MeasOffset.Key = "Meas Offset";
			m_MeasOffset.MaxValue = 14;
			m_MeasOffset.MinValue = 0;
			m_MeasOffset.DefaultValue = 0;
			m_MeasOffset.Value = 0;
			// Integer format with a "slots" suffix, so a value of 3 shows as 3 followed by the
			// suffix.
			m_MeasOffset.FormatString = "{0:D}";
			m_MeasOffset.FormattedValueSuffix = "slots";
			// Both the step provider and the RPG provider move the offset by one slot, which keeps
			// it a whole number.
			m_MeasOffset.StepProvider = new ConstantStepProvider(1.0);
			m_MeasOffset.RpgProvider = new ConstantStepProvider(1.0);

			m_MeasOffsetLastLook.Key = "Meas Offset Last Look";
			// Reads values already set on m_MeasOffset, so this block must stay after the
			// m_MeasOffset block above.
			m_MeasOffsetLastLook.MaxValue = m_MeasOffset.MaxValue;
			m_MeasOffsetLastLook.MinValue = m_MeasOffset.MinValue;
			m_MeasOffsetLastLook.DefaultValue = m_MeasOffset.DefaultValue;
			m_MeasOffsetLastLook.Value = m_MeasOffset.Value;
			m_MeasOffsetLastLook.FormatString = "{0:D}";
			m_MeasOffsetLastLook.FormattedValueSuffix = "slots";
			m_MeasOffsetLastLook.StepProvider = new ConstantStepProvider(1.0);
			m_MeasOffsetLastLook.RpgProvider = new ConstantStepProvider(1.0);

			m_RmsEvmLimit.Key = "RMS EVM Limit";
			m_RmsEvmLimit.MaxValue = 100.0;
			m_RmsEvmLimit.MinValue = 0.0;
			// Starts at 17.5 in a 0 to 100 range, shown and stepped at one decimal place.
			m_RmsEvmLimit.DefaultValue = 17.5;
			m_RmsEvmLimit.Value = 17.5;
			m_RmsEvmLimit.FormatString = "{0:F1}";
			m_RmsEvmLimit.DisplayName = "RMS EVM";
			// Accuracy of one decimal matches the "{0:F1}" format and the 0.1 step.
			m_RmsEvmLimit.Accuracy = AccuracyFactory.Fixed(1);
			m_RmsEvmLimit.StepProvider = new ConstantStepProvider(0.1);
			m_RmsEvmLimit.RpgProvider = new ConstantStepProvider(0.1);

			m_PeakEvm.Key = "Peak EVM Limit";
			m_PeakEvm.MaxValue = 200.0;
			m_PeakEvm.MinValue = 0.0;
			m_PeakEvm.DefaultValue = 200.0;
			// Starting value is taken from DefaultValue, so the limit begins at 200, the top of
			// its range.
			m_PeakEvm.Value = m_PeakEvm.DefaultValue;
			m_PeakEvm.FormatString = "{0:F1}";
			m_PeakEvm.Accuracy = AccuracyFactory.Fixed(1);
			m_PeakEvm.StepProvider = new ConstantStepProvider(0.1);
			m_PeakEvm.RpgProvider = new ConstantStepProvider(0.1);

			m_RhoLimit.Key = "Rho (Composite) Limit";
			m_RhoLimit.MaxValue = 1.0;
			m_RhoLimit.MinValue = 0.0;
			m_RhoLimit.DefaultValue = 0.5;
			m_RhoLimit.Value = 0.5;
			// Five decimals match the 0.00001 step, so one step moves the last shown digit, for
			// example 0.50000 to 0.50001.
			m_RhoLimit.FormatString = "{0:F5}";
			m_RhoLimit.Accuracy = AccuracyFactory.Fixed(5);
			m_RhoLimit.StepProvider = new ConstantStepProvider(0.00001);
			m_RhoLimit.RpgProvider = new ConstantStepProvider(0.00001);

			m_PeakCde.Key = "Peak CDE Limit";
			// Relative limit of -100 to 0 dB with a default of -32 dB.
			m_PeakCde.MaxValue = 0.0;
			m_PeakCde.MinValue = -100.0;
			m_PeakCde.DefaultValue = -32;
			m_PeakCde.Value = -32;
			m_PeakCde.FormatString = "{0:F1}dB";
			m_PeakCde.Accuracy = AccuracyFactory.Fixed(1);
			m_PeakCde.StepProvider = new ConstantStepProvider(0.1);
			m_PeakCde.RpgProvider = new ConstantStepProvider(0.1);

			// Range 0 to 500 Hz, stepped by 1 Hz.
			m_FrequencyError.Key = "Frequency Error Limit";
			m_FrequencyError.MaxValue = 500.0;
			m_FrequencyError.MinValue = 0.0;
			m_FrequencyError.DefaultValue = 100.0;
			// Like the other limits, the starting value matches the default 100.0.
			m_FrequencyError.Value = 100.0;
			m_FrequencyError.FormatString = "{0:F1}Hz";
			// Accuracy is zero decimals even though the display format shows one.
			m_FrequencyError.Accuracy = AccuracyFactory.Fixed(0);
			m_FrequencyError.StepProvider = new ConstantStepProvider(1.0);
			m_FrequencyError.RpgProvider = new ConstantStepProvider(1.0);

			m_CpichReference.Key = "CPICH Reference Power";
			// CPICH reference power runs from -100 to 0 dB and starts at -10 dB.
			m_CpichReference.MaxValue = 0.0;
			m_CpichReference.MinValue = -100;
			m_CpichReference.DefaultValue = -10.0;
			m_CpichReference.Value = -10.0;
			m_CpichReference.FormatString = "{0:F1}dB";
			m_CpichReference.Accuracy = AccuracyFactory.Fixed(1);
			m_CpichReference.StepProvider = new ConstantStepProvider(0.1);
			m_CpichReference.RpgProvider = new ConstantStepProvider(0.1);

			m_CpichTolerance.Key = "CPICH Tolerance";
			m_CpichTolerance.MaxValue = 100.0;
			m_CpichTolerance.MinValue = 0.0;
			// Default tolerance equals the maximum of 100 dB.
			m_CpichTolerance.DefaultValue = 100.0;
			m_CpichTolerance.Value = 100.0;
			m_CpichTolerance.FormatString = "{0:F1}dB";
			m_CpichTolerance.Accuracy = AccuracyFactory.Fixed(1);
			m_CpichTolerance.StepProvider = new ConstantStepProvider(0.1);
			m_CpichTolerance.RpgProvider = new ConstantStepProvider(0.1);

			m_EvmResultIqOffset.Key = "EVM Result I/Q Offset Limit";
			// Boolean switch that starts on; it has no range or format.
			m_EvmResultIqOffset.DefaultValue = true;
			m_EvmResultIqOffset.Value = true;

			m_ActiveSetThreshold.Key = "Active Set Threshold";
			// Threshold runs from -100 to 0 dB and starts at the top of that range.
			m_ActiveSetThreshold.MaxValue = 0.0;
			m_ActiveSetThreshold.MinValue = -100.0;
			m_ActiveSetThreshold.DefaultValue = 0;
			m_ActiveSetThreshold.Value = 0;
			m_ActiveSetThreshold.FormatString = "{0:F1}dB";
			m_ActiveSetThreshold.Accuracy = AccuracyFactory.Fixed(1);
			// The step provider moves 10 dB per step, while the RPG provider below moves 0.1 dB.
			m_ActiveSetThreshold.StepProvider = new ConstantStepProvider(10.0);
			m_ActiveSetThreshold.RpgProvider = new ConstantStepProvider(0.1);

			// Auto switch paired with the threshold; its command path is the threshold path plus
			// ":AUTO".
			m_ActiveSetThresholdAuto.Key = "Active Set Threshold Auto";
			m_ActiveSetThresholdAuto.DefaultValue = true;
			m_ActiveSetThresholdAuto.Value = true;

			m_DtxBurstDetect.Key = "DTX/Burst Detect";
			// DTX/burst detection starts off.
			m_DtxBurstDetect.DefaultValue = false;
			m_DtxBurstDetect.Value = false;
		}

		private void CreateScpiCommands(string scpiName)
		{
			// With a scpiName of "RHO", for example, the RMS limit becomes
			// ":CALCulate:RHO:LIMit:RMS".
			string root = ":CALCulate:" + scpiName;
			this.SetScpiCommand(m_MeasOffset, root + ":SWEep:OFFSet");
			this.SetScpiCommand(m_RmsEvmLimit, root + ":LIMit:RMS");
			this.SetScpiCommand(m_PeakEvm, root + ":LIMit:PEAK");
			this.SetScpiCommand(m_RhoLimit, root + ":LIMit:RHO");
			this.SetScpiCommand(m_PeakCde, root + ":LIMit:CDERror");
			this.SetScpiCommand(m_FrequencyError, root + ":LIMit:FERRor");
			// In SCPI, "[:BTS]" marks an optional node. Reference power and tolerance share this
			// prefix, and only the reference adds ":POWer".
			this.SetScpiCommand(m_CpichReference, root + ":LIMit:CPICh[:BTS]:POWer");
			this.SetScpiCommand(m_CpichTolerance, root + ":LIMit:CPICh[:BTS]");
			// Binds the I/Q offset switch to an ":IQOFfset:INCLude" path rather than one under
			// ":LIMit".
			this.SetScpiCommand(m_EvmResultIqOffset, root + ":IQOFfset:INCLude");
			this.SetScpiCommand(m_ActiveSetThreshold, root + ":ASET:THReshold");
			this.SetScpiCommand(m_ActiveSetThresholdAuto, root + ":ASET:THReshold:AUTO");
			this.SetScpiCommand(m_DtxBurstDetect, root + ":DTXBurst");
		}
	}

}
