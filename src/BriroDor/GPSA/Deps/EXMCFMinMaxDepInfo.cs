/*
 * Sets limits and the default on the External Mixing center frequency held inside Center Frequency
 * UI. When Input Port is ExWaveguide it also pushes span, start and stop limits through
 * SetCFMinMaxHelper. The default CF is the midpoint of ExmCfHwMin and ExmCfHwMax.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	///   External Mixing (EXM) frequency CF min/max dependency 
	/// </summary>
	public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
	{

		/// <summary>
		/// Construct the EXMCFMinMaxDepInfo
		/// </summary>
		public EXMCFMinMaxDepInfo(IDataDictionary dic)
			: base(dic)
		{
			var centerFrequencyUi = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
			var centerFreqExm = (IFrequencyParameter)centerFrequencyUi.GetParameter(SignalInput.ExWaveguide);
			centerFreqExm.MaxValueChanged += ExmCfOnMaxValueChanged;
		}

		private void ExmCfOnMaxValueChanged(object sender, EventArgs eventArgs)
		{
		}

		/// <summary>
		/// The use of this method is overridden to set min/max properties.  It is called
		/// from EXM measurements controls when the StopFrequency or StartFrequency
		/// members are set with new limit values.
		/// </summary>
		protected override  void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
		{

			var inputPortParam = _dic.SafeGet<IEnumParameter>("Input Port");
			var centerFrequencyUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
			var zeroSpan = _dic.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
			var platformDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

		   
			var exmMin = (double)platformDB["ExmCfHwMin"];
			var exmMax = (double)platformDB["ExmCfHwMax"];
			double cfHwDefault = (exmMin + exmMax)/2;

			double nonZeroMinSpan = DepInfoUtility.GetNonZeroSpanMin(_dic);
			var halfNZMin = nonZeroMinSpan / 2.0;

			double currentMinClip, currentMaxClip;
			// An empty or inverted range collapses to the single point clipMin. Otherwise, outside
			// zero span, each end shrinks by half the minimum non-zero span; e.g. clip 3 to 7 GHz
			// with a 10 Hz minimum gives 3 GHz + 5 Hz to 7 GHz - 5 Hz.
			if (clipMax <= clipMin)
			{
				currentMinClip = currentMaxClip = clipMin;
			}
			else
			{
				currentMaxClip = zeroSpan.Value ? clipMax : clipMax - halfNZMin; //FA_1001 (halfNZMin added)
				currentMinClip = zeroSpan.Value ? clipMin : clipMin + halfNZMin;
			}

			centerFrequencyUI.Refresh();
			var workingCf = (IFrequencyParameter)centerFrequencyUI.GetParameter(SignalInput.ExWaveguide);
			workingCf.SafeSetMinMaxValue(currentMinClip, currentMaxClip);
			workingCf.DefaultValue = cfHwDefault;
			// Resets the CF to the hardware midpoint only when the caller asks for it.
			if (isNeedToUpdateCfValue)
			{
			   workingCf.Value = workingCf.DefaultValue;
			}
			
			if (inputPortParam.Value.Equals(SignalInput.ExWaveguide))
			   {
				   // Span clip is twice the distance from CF to the nearer clip edge; e.g. clip 3
				   // to 7 GHz with CF 4 GHz gives 2 GHz. A CF outside the clip range uses the full
				   // EXM hardware width.
				   double spanMin = Math.Min(centerFrequencyUI.Value - clipMin, clipMax - centerFrequencyUI.Value) * 2;
				   if (centerFrequencyUI.Value < clipMin || centerFrequencyUI.Value > clipMax)
					   spanMin = exmMax - exmMin;
				   double spanMax = clipMax - clipMin;
				   // EXM hardware width becomes the span default, and its edges the start and stop
				   // defaults.
				   SetCFMinMaxHelper.UpdateFrequencyParameters(_dic, clipMax, clipMin, cfHwDefault, spanMax , exmMax - exmMin, spanMin, exmMin, exmMax);
			   }
		}

	}
}
