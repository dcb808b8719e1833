using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.OccupiedBW
{
	/// <summary>
	/// Class to handle RF port changes to CarrierRefFreq and Span
	/// </summary>
	public class LteAdvObwCurrentRefFreqMinMaxDepInfo : BriroDor.Measurements.ChannelPower.CurrentCFMinMaxDepInfo
	{
		/// <summary>
		/// Constructor for the dependency
		/// </summary>
		/// <param name="dic">The data dictionary</param>
		public LteAdvObwCurrentRefFreqMinMaxDepInfo(IDataDictionary dic) :
			base(dic)
		{
		}

		/// <summary>
		/// Adjust the parameter's range based upon RF port selected as we use the preselector
		/// </summary>
		/// <param name="clipMin">Platform database min CF</param>
		/// <param name="clipMax">Platform database max CF</param>
		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
		{
			IFrequencyParameter refFreq = _dic.SafeGet<IFrequencyParameter>("CarrierRefFreq");
			IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
			IEnumParameter port = _dic.SafeGet<IEnumParameter>("Input Port");
			IEnumParameter rfPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
			Hashtable inst = _dic.SafeGet<Hashtable>("PlatformDatabase");
			ActiveDatabase actDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

			// These defaults apply to any port other than the two cases below, and each case
			// overrides them.
			double defaultCFValue = (double)inst["CFDefault"];
			double maxCF = (double)inst["FreqMax"];
            
			if (port.Value.Equals(SignalInput.Input50) && (rfPort.Value.Equals(RfInputPort.Port2)))
			{
				// If 50 ohm port with RFPort2 is in use, use the full clip max
				// so that signals above 3.6GHz can be measured.
				defaultCFValue = (double)inst["RFPreselPort2CFDef"];
				maxCF = clipMax;

				// Clamp span before the ref-freq check, because that check uses half the span as
				// its upper margin.
				if (span.Value > maxCF)
				{
					span.Value = maxCF;
				}
				// Update the Ref Freq if the current range does not accommodate
				if (refFreq.Value > clipMax - (span.Value / 2))
				{
					// Example: clipMax 26.5 GHz with span 10 MHz pulls refFreq down to 26.495 GHz,
					// so the upper span edge stays inside clipMax.
					refFreq.Value = clipMax - (span.Value / 2);
				}
			}

            // INPUT Y
            if (port.Value.Equals(SignalInput.InputY))
			{
				// Input Y uses hardware limits from the active database, not the platform table.
				// Example: min 10 MHz and max 110 MHz give a default of 60 MHz.
				double min = (double)actDB["ExmCfHwMin"];
				double max = (double)actDB["ExmCfHwMax"];
				defaultCFValue = (min + max) / 2;
				maxCF = max - min;
			}

			// subtract measurement marker space
			clipMax = clipMax - 5;
			// The 5 Hz guard on each side narrows the allowed ref-freq range. Example: 10 Hz to
			// 3.6 GHz becomes 15 Hz to 3.6 GHz minus 5 Hz.
			clipMin = clipMin + 5;

			FreqAdjUtilities.SafeSetMinMaxValue(refFreq, clipMin, clipMax);

			// The default is set after the range, so it may fall outside the clipped limits.
			refFreq.DefaultValue = defaultCFValue;
		}
	}
}
