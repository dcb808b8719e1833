using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	/// This dependency ensures that the currentCFMin and currentCFMax are seen
	/// properly by all associated parameters: Center Frequency, Start Frequency,
	/// Stop Frequency, Span,and Stepsize.
	/// </summary>
	public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
	{
		#region" Private Members"

		private bool _constructComplete;
		private string _spanDefName = "SpanDefault";
		private string _spanMaxName = "SpanMax";
		private string _spanMinName = string.Empty;
		private double _nonZeroSpanMin = 10;  // HF_Input issue. Need specific NonZeroSpanMin
		/// <summary>
		/// -9999 marks "no call stored yet"; CurrentCFMinMaxChanged calls made before LoadSpanStuff
		/// are kept here and replayed once it runs.
		/// </summary>
		private double _storedCallMin = -9999;
		private double _storedCallMax = -9999;

		#endregion

		#region "Construction & Finalization"
		/// <summary>
		/// Construct a CurrentCFMinMaxDepInfo
		/// </summary>
		/// <param name="data"></param>
		public CurrentCFMinMaxDepInfo(IDataDictionary data)
			: base(data)
		{
			_nonZeroSpanMin = Measurements.DepInfoUtility.GetNonZeroSpanMin(data);
		}

		/// <summary>
		/// Must run after construction to name the span default and max entries in the platform
		/// database; until then limit changes are only stored.
		/// </summary>
		public void LoadSpanStuff(string spanDef, string spanMax)
		{
			_spanDefName = spanDef;
			_spanMaxName = spanMax;
			_constructComplete = true;
			if (_storedCallMax != -9999)
			{
				CurrentCFMinMaxChanged(_storedCallMin, _storedCallMax);
			}
		}

		#endregion

		#region" Overridden Methods "
		/// <summary>
		/// This method is called when the CurrentCFMin has changed.
		/// </summary>
		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
		{
			// Before LoadSpanStuff the span entry names may be wrong, so only the latest clip
			// range is kept.
			if (!_constructComplete)
			{
				_storedCallMin = clipMin;
				_storedCallMax = clipMax;
				return;
			}
			IEnumParameter inputPortParam = _dic.SafeGet<IEnumParameter>("Input Port");
			IEnumParameter rfInputPortParam = _dic.SafeGet<IEnumParameter>("RF Input Port");

			InputFreqSetParameter centerFrequencyUI = _dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
			IFrequencyParameter centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter freqOffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset");
			IBooleanParameter zeroSpan = _dic.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
			IFrequencyParameter rfFreqOffset = _dic.SafeGet<IFrequencyParameter>("Frequency Offset RF");
			IFrequencyParameter stopFrequencyUI = _dic.SafeGet<IFrequencyParameter>("Stop Frequency UI");

			Hashtable platformDB = _dic.SafeGet<Hashtable>("PlatformDatabase");

			centerFrequencyUI.Refresh();

			double cfHwDefault = (double)platformDB["CFDefault"];
			double spanDefault = (double)platformDB[_spanDefName];
			double spanMin = 0;
			double spanMax = (double)platformDB[_spanMaxName];
			double halfNonZeroMin = _nonZeroSpanMin / 2.0;
			// Start and stop defaults use the platform defaults read before the stepped-bucket
			// override; the port branches below keep them, and the other inputs take them from
			// the overridden CF and span defaults.
			double startDefault = cfHwDefault - spanDefault / 2;
			double stopDefault = cfHwDefault + spanDefault / 2;

			if ((bool)platformDB["SteppedBucketsAvailable"])
			{
				cfHwDefault = 1.0e9;
				spanDefault = 160e6;
			}
			// HF_Input
			// HF_Input does not have input port association
			// so it breaks out of this dependency here.
			if (inputPortParam.Value.Equals(SignalInput.HFInput))
			{
				// HF input leaves every limit and default untouched here.
				return;
			}
			// user last did an RF to HF change, but changed to RF port 2 so reset offset
			if (inputPortParam.Value.Equals(SignalInput.RF) && rfFreqOffset.Value != 0)
			{
				freqOffset.Enabled = true;
				freqOffset.Value = rfFreqOffset.Value;
				rfFreqOffset.Value = 0;
			}

			// Despite its name, rF is true only for RF port 2; the flags below all require it.
			bool rF = (inputPortParam.Value.Equals(SignalInput.RF) && rfInputPortParam.Value.Equals(RfInputPort.Input2));
			bool port2_75ohm = (bool)platformDB["RFInput2_75ohm_Available"] & (rF && rfInputPortParam.Value.Equals(RfInputPort.Input2));
			bool rfpresel = (bool)platformDB["RF Preselector Avail"] & (rF && rfInputPortParam.Value.Equals(RfInputPort.Input2));
			bool rfmmWave = (bool)platformDB["RFInput2mmWaveAvailable"] & (rF && rfInputPortParam.Value.Equals(RfInputPort.Input2));

			if (rF)
			{
				var startFreq = _dic.SafeGet<IFrequencyParameter>("Start Frequency");
				var stopFreq = _dic.SafeGet<IFrequencyParameter>("Stop Frequency");
				double md = startFreq.Value + freqOffset.Value;
				double pd = stopFreq.Value + freqOffset.Value;
				// The stop frequency is clipped to clipMax and the start to at most one minimum
				// nonzero span below it, so the new center stays inside the range. For example,
				// with clipMax 3.6 GHz, stop 4 GHz, start 3.6 GHz, a 10 Hz minimum span and no
				// offset, the center becomes (3.6 GHz + 3.59999999 GHz) / 2.
				if (pd > clipMax + freqOffset.Value)
					pd = clipMax + freqOffset.Value;
				if (md > clipMax - _nonZeroSpanMin + freqOffset.Value)
					md = clipMax - _nonZeroSpanMin + freqOffset.Value;
				centerFrequencyUI.Value = (pd+md)/2.0;
			}

			// 75 ohm input
			if (port2_75ohm)
			{
				cfHwDefault = (double)platformDB["RF2_75ohm_CFDefault"];
				stopDefault =  (double)platformDB["RF2_75ohm_StopDefault"];
				spanMax = (double)platformDB["RF2_75ohm_SpanMax"];
				spanDefault = (double)platformDB["RF2_75ohm_SpanDefault"];
				centerFrequencyUI.DefaultValue = centerFrequency.DefaultValue = cfHwDefault;
			}
				// preselector
			else if (rfpresel)
			{
				cfHwDefault = (double)platformDB["RFPreselPort2CFDef"];
				stopDefault = 1.0e9;
				// The span default spans from the unchanged start default to the 1 GHz stop.
				spanDefault = stopDefault - startDefault;
				spanMax = clipMax - clipMin;
			}
				// mmwave
			else if (rfmmWave)
			{
				cfHwDefault = (double)platformDB["RF2InputmmWaveCFDefault"];
				stopDefault = (double)platformDB["RF2InputmmWaveStopDefault"];
				spanMax = (double)platformDB["RF2InputmmWaveSpanMax"];
				//mmWave does not have the span preset back door
				if (_spanDefName != "RtsaSpanDef")
				{
					spanDefault = (double)platformDB["RF2InputmmWaveSpanDefault"];
				}
				centerFrequency.DefaultValue = cfHwDefault;
				centerFrequencyUI.DefaultValue = centerFrequency.DefaultValue + freqOffset.Value;
			}
			else
			{
				startDefault = cfHwDefault - spanDefault / 2;
				stopDefault = cfHwDefault + spanDefault / 2;
			}
			// Port 1 configure for EXM
			if (inputPortParam.Value.Equals(SignalInput.ExWaveguide))
			{
				var platform = _dic.SafeGet<ActiveDatabase>("ActiveDB");
				var exmMin = (double)platform["ExmCfHwMin"];
				var exmMax = (double)platform["ExmCfHwMax"];
				var exmCenter = (exmMin + exmMax) / 2;
				cfHwDefault = exmCenter;
				spanDefault = exmMax - exmMin;
				spanMax = clipMax - clipMin;
				startDefault = exmCenter - spanDefault / 2;
				stopDefault = exmCenter + spanDefault / 2;
				// The external mixing offset is saved in Frequency Offset RF and then zeroed; the
				// RF branch above restores it on return to RF.
				if (freqOffset.Value != 0)
				{
					rfFreqOffset.Value = freqOffset.Value;
				}
				freqOffset.Value = 0;
			}

			// This is the hardware center frequency (UI value minus offset), not a span; spanMin
			// is the widest span that still fits around it. For example, with a center of 2 GHz in
			// the range 0 to 3 GHz, the result is min(2, 1) × 2 = 2 GHz. A center outside the
			// range allows the full range.
			double candidateSpan = centerFrequencyUI.Value - freqOffset.Value;
			if (candidateSpan >= clipMin && candidateSpan <= clipMax)
			{
				spanMin = Math.Min(candidateSpan - clipMin, clipMax - candidateSpan) * 2;
			}
			else
			{
				spanMin = clipMax - clipMin;
			}

			// More regular RF cases requiring a swp
			// manipulation at the point of change
			bool needsSwpManip = SetCFMinMaxHelper.UpdateFrequencyParameters(_dic, clipMax, clipMin, cfHwDefault, spanMax, spanDefault, spanMin, startDefault, stopDefault);

			//preserve user span entries, when they are in zero span.  We bumped Span,Cf min and Max limits and then subsequent the values are adjusted,
			// to keep the span setting instead we need to re-set span and cf when we come back to RF from a dual port mode / preselector
			if (inputPortParam.Value.Equals(SignalInput.RF) && !rF && needsSwpManip)
			{
				var span = _dic.SafeGet<FrequencyParameter>("Span");
				centerFrequency.Value = spanMax - span.Value / 2.0;
				centerFrequencyUI.Value = centerFrequency.Value + freqOffset.Value;
			}

			centerFrequencyUI.Refresh();
				//Getting the new min limits count

			double currentMax = zeroSpan.Value ? clipMax : clipMax - halfNonZeroMin; //FA_1001 (halfNonZeroMin added)
			double currentMinAdj = zeroSpan.Value ? clipMin : clipMin + halfNonZeroMin;
			BriroDor.Measurements.FreqAdjUtilities.SafeSetMinMaxValue(centerFrequencyUI, currentMinAdj + freqOffset.Value, currentMax + freqOffset.Value);

			centerFrequencyUI.DefaultValue = centerFrequency.DefaultValue + freqOffset.Value;
		}//End of Current CF changed
		#endregion
	}
	/// <summary>
	/// Implementation of helper functionality used by two different current
	/// CF min max dep info classes
	/// Both populate the hash table and set min max values on
	/// the frequency parameters.
	/// </summary>
	internal static class SetCFMinMaxHelper
	{
		// This routine returns true if one span cannot be shifted fully
		// into the current x range, and actually need to be clipped, which means
		// the start and stop values will not reflect clipping.  Since we're fixing the SPAN
		// we need to adjust the start/stop values by said offset...
		// awkward.
		public static bool UpdateFrequencyParameters(IDataDictionary dic, double clipMax, double clipMin, double cfHwDefault, double spanMax, double spanDefault, double spanClip, double startDefault, double stopDefault)
		{
			bool forceEndChange = false;
			var centerFrequencyUI = dic.SafeGet<InputFreqSetParameter>("Center Frequency UI");
			var centerFrequency = dic.SafeGet<IFrequencyParameter>("Center Frequency");
			var freqOffset = dic.SafeGet<IFrequencyParameter>("Frequency Offset");
			var span = dic.SafeGet<IFrequencyParameter>("Span");
			var startFrequencyUI = dic.SafeGet<IFrequencyParameter>("Start Frequency UI");
			var startFrequency = dic.SafeGet<IFrequencyParameter>("Start Frequency");
			var stopFrequencyUI = dic.SafeGet<IFrequencyParameter>("Stop Frequency UI");
			var stopFrequency = dic.SafeGet<IFrequencyParameter>("Stop Frequency");
			var stepSize = dic.SafeGet<IFrequencyParameter>("Center Frequency Step");
			var zoneCenter = dic.SafeGet<IFrequencyParameter>("ZoneCenter");
			var lastSpan = dic.SafeGet<IFrequencyParameter>("LastSpan");
			var zeroSpan = dic.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
			var platformDB = dic.SafeGet<Hashtable>("PlatformDatabase");

			centerFrequency.DefaultValue = cfHwDefault;
			centerFrequency.Value = centerFrequencyUI.Value - freqOffset.Value;
			var spanMinHW = dic["SpanMin"];
			// A SpanMin entry in the dictionary takes priority over the platform database value.
			double spanMin = spanMinHW != null ? (double)spanMinHW : (double)platformDB["SpanMin"];
			span.SafeSetMinMaxValue(spanMin, spanMax);
			dic["SpanMaxCurrent"] = spanMax;
			span.DefaultValue = spanDefault;
			// The span is reduced to the widest span that fits around the center; it is never
			// widened here.
			if (span.Value > spanClip)
			{
				span.Value = spanClip;
			}
			stepSize.DefaultValue = span.DefaultValue / 10;

			// Last span min and max
			lastSpan.SafeSetMinMaxValue(spanMin, spanMax);
			lastSpan.DefaultValue = spanDefault;
			// LastSpan is reset to its default on every limit change.
			lastSpan.Value = lastSpan.DefaultValue;

			//start/stop min max
			double nonZeroSpanMin = DepInfoUtility.GetNonZeroSpanMin(dic);
			if (zeroSpan.Value)
			{
				startFrequency.SafeSetMinMaxValue(clipMin, clipMax);
				stopFrequency.SafeSetMinMaxValue(clipMin, clipMax);
			}
			else
			{
				startFrequency.SafeSetMinMaxValue(clipMin, clipMax - nonZeroSpanMin); //minspan
				stopFrequency.SafeSetMinMaxValue(clipMin + nonZeroSpanMin, clipMax); //minspan
			}
			startFrequency.DefaultValue = startDefault;
			startFrequency.Value = centerFrequency.Value - span.Value / 2;
			stopFrequency.DefaultValue = stopDefault;
			stopFrequency.Value = centerFrequency.Value + span.Value / 2;
			// correct the start stop if needed
			if (stopFrequency.Value - startFrequency.Value < span.Value) //minspan
			{
				startFrequency.Value =  stopFrequency.Value - span.Value;
				forceEndChange = true;
			}

			if (zeroSpan.Value)
			{
				startFrequencyUI.SafeSetMinMaxValue(clipMin + freqOffset.Value, clipMax + freqOffset.Value);
				stopFrequencyUI.SafeSetMinMaxValue(clipMin + freqOffset.Value, clipMax + freqOffset.Value);
			}
			else
			{
				startFrequencyUI.SafeSetMinMaxValue(clipMin + freqOffset.Value, clipMax - nonZeroSpanMin + freqOffset.Value);
				stopFrequencyUI.SafeSetMinMaxValue(clipMin + nonZeroSpanMin + freqOffset.Value, clipMax  + freqOffset.Value); //minspan
			}
			startFrequencyUI.DefaultValue = startFrequency.DefaultValue + freqOffset.Value;
			startFrequencyUI.Value = startFrequency.Value + freqOffset.Value;
			stopFrequencyUI.DefaultValue = stopFrequency.DefaultValue + freqOffset.Value;
			stopFrequencyUI.Value = stopFrequency.Value + freqOffset.Value;

			// With a positive clipMax the step may run from -clipMax to clipMax, so the center can
			// be stepped down as well as up.
			if (clipMax > 0)
			{
				stepSize.SafeSetMinMaxValue(-clipMax , clipMax ); //small preselector span mode
			}		
			else
			{
				stepSize.SafeSetMinMaxValue(clipMin , clipMax ); 
			}
			//normal users do not get to change this
			zoneCenter.SafeSetMinMaxValue(clipMin, clipMax);
			// A zone center above the new maximum is reset to the hardware default center.
			if (zoneCenter.Value > clipMax)
			{
				zoneCenter.Value = cfHwDefault;
			}
			return forceEndChange;
		}
	}//End of SetCFMinMaxHelper
}
