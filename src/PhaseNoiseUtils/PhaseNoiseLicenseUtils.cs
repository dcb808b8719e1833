/*
 * Checks three phase-noise license flags and caches the results in static properties.
 */
using System;
using BriroDor.LogicalLicenseInterfaces;
using LicenseUtil = BriroDor.Utils.LicenseUtil;

namespace BriroDor.Measurements.PhaseNoiseUtils
{
	public class PhaseNoiseLicenseUtils
	{
		/// <summary>
		/// Constructing any instance refreshes the shared static flags; before the first
		/// construction they all read false.
		/// </summary>
		public PhaseNoiseLicenseUtils()
		{
			IsOptionAFPLicensed = CheckEnhancedLicense(PhaseNoiseType.AdvancedFilter);			
			IsOptionBFPLicensed = CheckEnhancedLicense(PhaseNoiseType.Background);			
			IsOptionCFPLicensed = CheckEnhancedLicense(PhaseNoiseType.PostProcessing);			
		}

		static public Boolean CheckEnhancedLicense(PhaseNoiseType enhancedType)
		{
			// Asks LicenseUtil whether the given type is licensed under the "PhaseNoise" feature.
			return LicenseUtil.IsFlagLicensed("PhaseNoise", enhancedType);
		}

		static public bool IsOptionAFPLicensed { get; private set; }
		static public bool IsOptionBFPLicensed { get; private set; }
		static public bool IsOptionCFPLicensed { get; private set; }

	}
}
