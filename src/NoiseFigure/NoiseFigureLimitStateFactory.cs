/*
 * Builds the limit-line state for the noise figure measurement. It holds a limit-test switch, the
 * selected-limit index, an editor flag and a fail flag. It also holds four-entry arrays for each
 * limit line's display state, upper/lower type, trace, X frequency list, and upper and lower dB
 * lists. The constructor creates every parameter before ConnectScpi binds commands to them, so
 * reversing those calls would bind unset fields.
 */
using System;
using System.ComponentModel;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.StateFactories;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	class NoiseFigureLimitStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Every per-limit array is sized from this, and the limit-number SCPI suffixes are bounded
		/// by it.
		/// </summary>
		public const int NumLimits = 4;

		#region Private Variables
		private IBooleanParameter m_LimitTest;
		private IIntParameter m_SelectedLimit;
		private IBooleanParameterArray m_LimitDisplay;
		private IEnumParameterArray m_LimitType;
		private IIntParameterArray m_LimitTrace;
		private IListParameterArray m_X;
		private IListParameterArray m_Upper;
		private IListParameterArray m_Lower;
		private IBooleanParameter m_LimitsTableEditorState;
		private IBooleanParameter m_CalcClimitsFail;
		#endregion // Private Variables

		#region Public Functions

		public NoiseFigureLimitStateFactory(IDataDictionary dd)
			: base("NoiseFigureLimitStateFactory")
		{
			// create the params
			this.CreateParameters();
			// connect scpi
			this.ConnectScpi();
		}
		#endregion // Public Functions

		#region Private Functions

		#region CreateParameters
		private void CreateParameters()
		{
			// create selected limit param
			m_SelectedLimit = new IntParameter();
			m_SelectedLimit.Key = "SelectedLimit";
			// The starting index depends on the presentation: 1 with WPF, 0 otherwise.
			m_SelectedLimit.DefaultValue = (NoiseFigureFunctions.IsWpfPresentation() ? 1 : 0);
			m_SelectedLimit.Value = m_SelectedLimit.DefaultValue;

			// create limit test param
			m_LimitTest = new BooleanParameter();
			m_LimitTest.Key = "LimitTest";
			// Limit testing starts on and is saved with the instrument state.
			m_LimitTest.Value = m_LimitTest.DefaultValue = true;
			m_LimitTest.SaveRecallType = Keysight.SA.Data.SaveRecallType.Instrument;
			// create and setup limit display param
			m_LimitDisplay = new BooleanParameterArray();
			m_LimitDisplay.Size = NumLimits;
			m_LimitDisplay.Key = "LimitDisplay";
			m_LimitDisplay.DefaultValue = false;
			m_LimitDisplay.SaveRecallType = Keysight.SA.Data.SaveRecallType.Instrument;
			// setup limit type
			m_LimitType = new EnumParameterArray<LimitUpperLower>(null, true);
			m_LimitType.Size = NumLimits;
			m_LimitType.Key = "LimitType";
			m_LimitType.SaveRecallType = SaveRecallType.AutoUserData;
			for (int i = 0; i < NumLimits; ++i)
			{
				m_LimitType[i].Members = new EnumMemberInfoHashtable(typeof(LimitUpperLower));
				// Even indices default to upper and odd indices to lower, so limits 1 and 3 are
				// upper and limits 2 and 4 are lower.
				m_LimitType[i].DefaultValue = (i % 2 == 0) ? LimitUpperLower.UpperLimit : LimitUpperLower.LowerLimit;
				m_LimitType[i].Value = (i % 2 == 0) ? LimitUpperLower.UpperLimit : LimitUpperLower.LowerLimit;
			}
			// setup limit trace
			m_LimitTrace = new IntParameterArray();
			m_LimitTrace.Size = NumLimits;
			m_LimitTrace.Key = "LimitTrace";
			for (int i = 0; i < NumLimits; ++i)
			{
				// floor((i+2)/2) gives 1, 1, 2, 2 for i = 0..3, so limits 1 and 2 use trace 1 and
				// limits 3 and 4 use trace 2; combined with the type pattern, each trace gets one
				// upper and one lower line.
				int val = (int)Math.Floor((double)((i + 2.0) / 2.0));
				m_LimitTrace[i].DefaultValue = val;
				m_LimitTrace[i].Value = val;
			}
			m_LimitTrace.SaveRecallType = (Keysight.SA.Data.SaveRecallType)20;
			// setup X values
			m_X = new ListParameterArray();
			m_X.Size = NumLimits;
			m_X.Key = "LimitX";
			m_X.SaveRecallType = SaveRecallType.AutoUserData;
			for (int i = 0; i < NumLimits; ++i)
			{
				ITimeFreqParameter freq = new TimeFreqParameter();
				freq.DisplayName = "X";
				freq.InternalUnit = TimeFrequencyUnit.Hertz;
				freq.FormatString = "{0:A15} Hz";
				freq.MinValue = 0.0;
				// X points are frequencies from 0 to 3.25E11, with up to 200 per list, and each
				// list starts empty.
				freq.MaxValue = 3.25E11;
				freq.FrequencyAccuracy = (Accuracy)AccuracyFactory.Fixed(3);
				freq.FrequencyPrecision = new Precision(15, 3);
				freq.TimeAccuracy = (Accuracy)AccuracyFactory.Relative(6);
				IListParameter listParam = m_X[i];
				listParam.ElementType = freq;
				listParam.MaxLength = 200;
				listParam.DefaultValue = new ListValue(new double[] { });
				listParam.Value = listParam.DefaultValue;
				listParam.DisplayName = "X";
			}

			// setup limits Upper/Lower
			m_Upper = new ListParameterArray();
			m_Lower = new ListParameterArray();
			m_Upper.Size = m_Lower.Size = NumLimits;
			m_Upper.Key = "LimitUpper";
			m_Lower.Key = "LimitLower";
			m_Upper.SaveRecallType = SaveRecallType.AutoUserData;
			m_Lower.SaveRecallType = SaveRecallType.AutoUserData;
			for (int i = 0; i < NumLimits; ++i)
			{
				IRelativeAmplitudeParameter ampParam = new RelativeAmplitudeParameter();
				ampParam.DisplayName = "Y";
				ampParam.FormatString = "{0:F2} dB";
				ampParam.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
				IListParameter upper = m_Upper[i];
				IListParameter lower = m_Lower[i];
				// Each index uses one element-type object for both its upper and lower list, and
				// the two lists also share the same empty default list value.
				upper.ElementType = lower.ElementType = ampParam;
				upper.MaxLength = lower.MaxLength = 200;
				upper.DefaultValue = lower.DefaultValue = new ListValue(new double[] { });
				upper.Value = lower.Value = upper.DefaultValue;
				upper.DisplayName = lower.DisplayName = "Y";
			}

			m_LimitsTableEditorState = new BooleanParameter();
			m_LimitsTableEditorState.Key = "LimitsTableEditorState";
			m_LimitsTableEditorState.DefaultValue = false;
			m_LimitsTableEditorState.Value = false;

			m_CalcClimitsFail = new BooleanParameter();
			// This key contains spaces, so lookups must use the exact string.
			m_CalcClimitsFail.Key = "Calculate Climits Fail";
			m_CalcClimitsFail.DefaultValue = false;
			m_CalcClimitsFail.Value = false;
		}
		#endregion

		#region ConnectScpi
		private void ConnectScpi()
		{
			// The limit test is a single setting, so its command takes no suffix.
			this.SetScpiCommand(m_LimitTest, ":CALCulate[:NFIGure]:LLINe<>:TEST[:STATe]", true, true);
			// Limit-number suffixes run up to NumLimits and select the array entry.
			this.SetScpiCommand(m_LimitDisplay, ":CALCulate[:NFIGure]:LLINe<" + NumLimits + ">:DISPlay[:STATe]", true, true, false);
			// A second command spelling reaches the same display array.
			this.SetScpiCommandAlias(m_LimitDisplay, ":CALCulate[:NFIGure]:LLINe<" + NumLimits + ">[:STATe]", true, true, false);
			this.SetScpiCommand(m_LimitTrace, ":CALCulate[:NFIGure]:LLINe<" + NumLimits + ">:TRACe", true, true, false);
			this.SetScpiCommand(m_LimitType, ":CALCulate[:NFIGure]:LLINe<" + NumLimits + ">:TYPE", true, true, false);
		}
		#endregion
		#endregion // Private Functions

		private delegate void DeleteAllLimitDelegate();
	}
}
