/*
 * Static helpers for the LTE-Advanced measurements. Three lookups cast the bandwidth enum held in
 * an IEnumParameter to LteBWType and return a value in Hz, each with a fallback for values not
 * listed. Two formatters choose a label or frequency text from the carrier frequency type. Four
 * static key arrays are read by two pairs of methods: one pair registers each key with a
 * DependencyResolver and the other appends the same keys to an instigator list, so both work from
 * one key set. The last two methods check FDD and TDD licence flags.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MeasCore.Common;
using BriroDor.Measurements;
using BriroDor.Msr;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Common.DR;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SAPhysics.Interfaces30;
using BriroDor.Measurements.VSA;

namespace BriroDor.LteAdv
{
	/// <summary>
	/// Small LTE Adv util functions
	/// </summary>
	public static class LteAdvUtils
	{
		/// <summary>
		/// Returns the spacing in Hz for the cast LteBWType; any value with no case keeps the 5e6
		/// starting value, so an unlisted enum value returns 5e6, the same as Bw5.
		/// </summary>
		public static double GetChannelSpacing(IEnumParameter bandwidth)
		{
			double channelSpacing = 5e6;	// 5 MHz

			switch ((LteBWType)bandwidth.Value)
			{
				case LteBWType.Bw10:
					channelSpacing = 10e6;
					break;
				case LteBWType.Bw15:
					channelSpacing = 15e6;
					break;
				case LteBWType.Bw1_4:
					channelSpacing = 1.4e6;
					break;
				case LteBWType.Bw20:
					channelSpacing = 20e6;
					break;
				case LteBWType.Bw3:
					channelSpacing = 3e6;
					break;
				case LteBWType.Bw5:
					channelSpacing = 5e6;
					break;
				case LteBWType.Bw0_2:
					channelSpacing = 0.2e6;
					break;
			}
			return channelSpacing;
		}

		/// <summary>
		/// Same lookup as GetMsTransmissionBandwidth, but each listed value is 15 kHz larger except
		/// Bw0_2, which both methods return as 0.18e6; for example, Bw10 gives 9.015e6 here and 9e6
		/// there. Unlisted values return the Bw5 figure.
		/// </summary>
		public static double GetBsTransmissionBandwidth(IEnumParameter bandwidth)
		{
			double bandwidthValue = 4.515e6;

			switch ((LteBWType)bandwidth.Value)
			{
				case LteBWType.Bw1_4:
					bandwidthValue = 1.095e6;
					break;
				case LteBWType.Bw3:
					bandwidthValue = 2.715e6;
					break;
				case LteBWType.Bw5:
					bandwidthValue = 4.515e6;
					break;
				case LteBWType.Bw10:
					bandwidthValue = 9.015e6;
					break;
				case LteBWType.Bw15:
					bandwidthValue = 13.515e6;
					break;
				case LteBWType.Bw20:
					bandwidthValue = 18.015e6;
					break;
				case LteBWType.Bw0_2:
					bandwidthValue = 0.18e6;
					break;
			}
			return bandwidthValue;
		}

		/// <summary>
		/// Unlisted enum values fall back to 4.5e6, which is also the value Bw5 gives.
		/// </summary>
		public static double GetMsTransmissionBandwidth(IEnumParameter bandwidth)
		{
			double bandwidthValue = 4.5e6;

			switch ((LteBWType)bandwidth.Value)
			{
				case LteBWType.Bw1_4:
					bandwidthValue = 1.08e6;
					break;
				case LteBWType.Bw3:
					bandwidthValue = 2.7e6;
					break;
				case LteBWType.Bw5:
					bandwidthValue = 4.5e6;
					break;
				case LteBWType.Bw10:
					bandwidthValue = 9e6;
					break;
				case LteBWType.Bw15:
					bandwidthValue = 13.5e6;
					break;
				case LteBWType.Bw20:
					bandwidthValue = 18e6;
					break;
				case LteBWType.Bw0_2:
					bandwidthValue = 0.18e6;
					break;
			}
			return bandwidthValue;
		}

		/// <summary>
		/// Maps table rows 0 to 2 to resource strings; any other index fires a debug assertion and
		/// then returns the empty starting header rather than throwing.
		/// </summary>
		public static string GetTotalPowerHeader(int rowIndex)
		{
			string header = "";
			switch (rowIndex)
			{
				case 0:
					{
						header = SoftpanelResources.TotalCarPwr;
						break;
					}
				case 1:
					{
						header = SoftpanelResources.TotalPSD;
						break;
					}
				case 2:
					{
						header = SoftpanelResources.RFBW;
						break;
					}
				default:
					{
						AssertUtil.DebugAssert("Unexpected Index(Row) of Row Header on TotalPowerHeaderTable", false);
						break;
					}
			}
			return header;
		}

		public static string GetOffsetOrAbsoluteFrequency(IEnumParameter carrierFrequencyType,
							                              double offsetFrequency,
							                              double absoluteFrequency)
		{
			// Equals on the boxed value is true only for McCarrierFreqType.Offset; every other
			// value, including one boxed as a different type, takes the absolute branch. The two
			// branches call different formatter methods with different arguments.
			if (carrierFrequencyType.Value.Equals(McCarrierFreqType.Offset))
			{
				return NumericStringFormatter.ToFrequencyDigitsString(offsetFrequency, 5, false);
			}
			else
			{
				return NumericStringFormatter.DoubleToFrequencyString(absoluteFrequency, 6, true);
			}
		}

		/// <summary>
		/// Uses the same Offset test as GetOffsetOrAbsoluteFrequency, so for a given parameter the
		/// label matches the text that method produces.
		/// </summary>
		public static string GetOffsetFreqOrFrequencyLabel(IEnumParameter carrierFrequencyType)
		{
			if (carrierFrequencyType.Value.Equals(McCarrierFreqType.Offset))
			{
				return SoftpanelResources.OffsetFreq;
			}
			else
			{
				return SoftpanelResources.Frequency;
			}
		}

		/// <summary>
		/// LTE BWP Speed Improvement !!START!!
		/// </summary>
		#region Adding DR Info for Param(can change config params)
		// For INTERACTING with UI user/RO/Remote
		static readonly string[] ModeSetupParamRestartKeys = new[] 
		{ 
			"InterferencePwrPresent",
			"InterferenceFreqOffset",
			"InterferenceSpan",
			"InterferenceOffsetSide",
			"InterferenceRegion",
			"CarrierRefFreq",
			"NumComponentCarriers",
			"AllocationBreakPoint",
			"CarrierAllocation" 
		};

		static readonly string[] ModeSetupArrayParamRestartKeys = new[] 
		{ 
			"ComponentCarrierFreqOffsetArray",
			"MeasureCarrier",
			"ModeDemodLTEBW",
		};

		static readonly string[] TddModeSetupParamRestartKeys = new[] 
		{
			"AnalysisSlot",
			"LTEPowerMeasureInterval",
			"PredefCpLengthMode",
			"PredefPRACHFormat",
			"TddConfigRelativeToComponentCarrier"
		};

		static readonly string[] TddModeSetupArrayParamRestartKeys = new[] 
		{ 
			"ModeUlDlAlloc",
			"ModeDwGPUpLenConfig"
		};

		/// <summary>
		/// Each scalar key gets a PureSuperiorDepInfo and each array key a
		/// PureSuperiorArrayDepInfo; editing the key arrays changes both this registration and
		/// AddModeSetupParamRestartInstigators.
		/// </summary>
		public static void AddModeSetupParamRestartDepInfos(IDataDictionary dic, DependencyResolver resolver)
		{
			foreach (string key in ModeSetupParamRestartKeys)
			{
				resolver.Add(new PureSuperiorDepInfo(dic, key, false));

			}
			foreach (string arrayKey in ModeSetupArrayParamRestartKeys)
			{
				resolver.Add(new PureSuperiorArrayDepInfo(dic, arrayKey));
			}
		}
		/// <summary>
		/// TDD counterpart of AddModeSetupParamRestartDepInfos, built from the TDD key arrays; a
		/// caller that needs both sets calls both methods.
		/// </summary>
		public static void AddTddModeSetupParamRestartDepInfos(IDataDictionary dic, DependencyResolver resolver)
		{
			foreach (string key in TddModeSetupParamRestartKeys)
			{
				resolver.Add(new PureSuperiorDepInfo(dic, key, false));

			}
			foreach (string arrayKey in TddModeSetupArrayParamRestartKeys)
			{
				resolver.Add(new PureSuperiorArrayDepInfo(dic, arrayKey));
			}
		}

		#endregion Adding DR Info for Param(can change config params)
		/// <summary>
		/// Appends the scalar keys, then the array keys; AddRange does not skip keys already in the
		/// list, so calling this twice adds duplicates.
		/// </summary>
		public static void AddModeSetupParamRestartInstigators(List<string> list)
		{
			list.AddRange(ModeSetupParamRestartKeys);
			list.AddRange(ModeSetupArrayParamRestartKeys);
		}

		public static void AddTddModeSetupParamRestartInstigators(List<string> list)
		{
			list.AddRange(TddModeSetupParamRestartKeys);
			list.AddRange(TddModeSetupArrayParamRestartKeys);
		}

		/// LTE BWP Speed Improvement !!END!!

		public static bool CheckEnhancedLicense(FddLteAdvType enhancedType)
		{
			// Checks the given flag under the FDD feature name; the TDD overload below differs
			// only in the feature name and the flag type.
			return LicenseUtil.IsFlagLicensed<FddLteAdvType>("LTEADVFDD", enhancedType);
		}

		public static bool CheckEnhancedLicense(TddLteAdvType enhancedType)
		{
			return LicenseUtil.IsFlagLicensed<TddLteAdvType>("LTEADVTDD", enhancedType);
		}
	}
}
