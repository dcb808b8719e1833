/*
 * Writes total attenuation values into a measurement's data dictionary from its mechanical,
 * electronic and second-input attenuations.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Interfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PhaseNoiseUtils
{
	public class CommonUtils
	{
		public static void SetTotalAttenValues(IDataDictionary data, Double mechAtten, // in dB
												 Double elecAtten, // in dB
												 Double secondInputAtten, // in dB
												 Double stopFrequency)
		{
			// Each target is optional: a missing entry or one of another type yields null and is
			// skipped.
			IDoubleParameter totalAtten = data["TotalAtten"] as IDoubleParameter;
			IDoubleParameter totalAttenMechElec = data["TotalAttenMechElec"] as IDoubleParameter;
			IDoubleParameter totalAttenTo50Ohms = data["TotalAttenTo50"] as IDoubleParameter;

			if (totalAtten != null)
				totalAtten.Value = mechAtten + elecAtten;

			if (totalAttenMechElec != null)
				totalAttenMechElec.Value = mechAtten + elecAtten;

			if (totalAttenTo50Ohms != null)
				totalAttenTo50Ohms.Value = mechAtten + elecAtten;

			// Second-input attenuation is added only when the measurement supports that input.
			if(InputOutputUtility.IsRfInput2SupportedByMeas(data))
			{
				// With mech 10, elec 6 and second 4: stop 40e9 gives TotalAtten 20, stop 60e9
				// gives 4; exactly 50e9 takes the adding branch, TotalAttenTo50 is 20 and
				// TotalAttenMechElec 16 either way.
				if (stopFrequency > 50E9)
				{
					if (totalAtten != null)
						totalAtten.Value = secondInputAtten;
				}
				else
				{
					if (totalAtten != null)
						totalAtten.Value += secondInputAtten;
				}

				if (totalAttenTo50Ohms != null)
					totalAttenTo50Ohms.Value += secondInputAtten;
			}
		}
	}
}
