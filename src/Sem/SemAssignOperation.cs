/*
 * Copies measurement setup values from the data dictionary into MAC variables. Execute runs the
 * base assignments first, then center frequency, average type, measurement type, both detectors
 * and preamp mode, in that order. Each optional step looks up its source by name, returns quietly
 * if the entry is missing or is not an enum parameter, and writes only when the target MAC
 * variable already exists. Center frequency is written without either check.
 */
using System;
using BriroDor.MAC;
using BriroDor.MAC.Global;
using System.Linq;
using BriroDor.MAC.PhysicsEnums;
using Keysight.Ccl.Api.UI.Scpi;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Types;
using Global = BriroDor.MAC.Global;


namespace BriroDor.Measurements.Sem
{
	public class SemAssignOperation : AssignOperationBase
	{
		/// <summary>
		/// This method assigns the keypair table for each measurement or application. Should be overridden for each measurement.
		/// </summary>
		public override void SetupKeyPairTable(SetupAssistant setupAssistant)
		{
			// The base class's entries are registered before the SEM-specific pairs.
			base.SetupKeyPairTable(setupAssistant);
			setupAssistant.AddTableEntries(SemKeyStringPair);
		}

		public override void Execute(SetupAssistant setupAssistant)
		{
			base.Execute(setupAssistant);

			AssignCenterFrequency(setupAssistant);

			AssignAverageType(setupAssistant);

            AssignMeasType(setupAssistant);
            
			AssignChannelDetector(setupAssistant);

			AssignOffsetDetector(setupAssistant);

			AssignOperationUtility.AssignPreAmpMode(setupAssistant);
		}

	    protected virtual void AssignCenterFrequency(SetupAssistant setupAssistant)
	    {
	        // Unlike the other steps, this one checks neither the lookup result nor whether
	        // MacVariables holds CenterFrequency. It is virtual, so a subclass can change where
	        // the value comes from.
	        IFrequencyParameter centerFrequency = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            setupAssistant.MacVariables["CenterFrequency"].Value = centerFrequency.Value;
	    }

	    private static void AssignAverageType(SetupAssistant setupAssistant)
	    {
	        // The as cast yields null both when the entry is missing and when it is a different
	        // parameter type, and either case leaves AverageTypeSelect untouched.
	        IEnumParameter averageType = setupAssistant.DataDictionary.SafeGet("Trace Type") as IEnumParameter;
		    if (averageType == null)
		    {
		        return;
		    }

		    if (setupAssistant.MacVariables.Contains("AverageTypeSelect"))
		    {
		        // Four trace types map one to one onto AverageTypeSelection values; for example,
		        // LogAve becomes Log. Any other trace type falls to default and leaves the
		        // variable's previous value in place.
		        switch ((BriroDor.Types.TraceType) averageType.Value)
		        {
		            case BriroDor.Types.TraceType.RMS:
		                setupAssistant.MacVariables["AverageTypeSelect"].Value = AverageTypeSelection.RMS;
		                break;
		            case BriroDor.Types.TraceType.LogAve:
		                setupAssistant.MacVariables["AverageTypeSelect"].Value = AverageTypeSelection.Log;
		                break;
		            case BriroDor.Types.TraceType.Scalar:
		                setupAssistant.MacVariables["AverageTypeSelect"].Value = AverageTypeSelection.Scalar;
		                break;
		            case BriroDor.Types.TraceType.VoltageAve:
		                setupAssistant.MacVariables["AverageTypeSelect"].Value = AverageTypeSelection.Voltage;
		                break;
                default:
		            return;
                }
		    }
	    }

		private static void AssignMeasType(SetupAssistant setupAssistant)
		{
			// The entry's value is cast to RefType before it is stored, so a boxed value of a
			// different enum type makes that cast throw InvalidCastException.
			IEnumParameter averageType = setupAssistant.DataDictionary.SafeGet("MeasType") as IEnumParameter;
			if (averageType == null)
			{
				return;
			}

			if (setupAssistant.MacVariables.Contains("MeasType"))
			{
				setupAssistant.MacVariables["MeasType"].Value = (RefType)averageType.Value;
			}
		}

		private static void AssignChannelDetector(SetupAssistant setupAssistant)
		{
            IEnumParameter detectorInfo = setupAssistant.DataDictionary.SafeGet("ChannelDetector") as IEnumParameter;
		    if (detectorInfo == null)
		    {
		        return;
		    }

            if (setupAssistant.MacVariables.Contains("ChannelDetector"))
		    {
		        // Both detector steps cast to DetectorMode, and each writes only its own MAC
		        // variable, so one can be set while the other is skipped.
		        setupAssistant.MacVariables["ChannelDetector"].Value = (DetectorMode)detectorInfo.Value;
		    }
		}

		private static void AssignOffsetDetector(SetupAssistant setupAssistant)
		{
            IEnumParameter detectorInfo = setupAssistant.DataDictionary.SafeGet("OffsetDetector") as IEnumParameter;
            if (detectorInfo == null)
            {
                return;
            }

            if (setupAssistant.MacVariables.Contains("OffsetDetector"))
            {
                setupAssistant.MacVariables["OffsetDetector"].Value = (DetectorMode)detectorInfo.Value;
            }
		}

		#region Key-Pair
		/// <summary>
		///   <para>The strings in this table must exactly match the strings in the MacVariables hash-table in order to get mapped correctly</para>
		/// </summary>
		private static string[,] SemKeyStringPair = new string[,] 
		{
			{ "PreSelectorOffset", "Preselector Adjust"},
			{ "ElecAttBypass", "Electrical Atten Bypass"},
			{ "MechAttenuation", "Mechanical Atten"},
			{ "ElecAttenuation", "Electrical Atten"},
			{ "SecondInputAttenuation", "SecondInputAtten" },
            { "FrontEndGain", "FrontEnd Gain"},
            { "FrontEndGainMode", "FrontEnd Gain Mode" }, 
            { "Average Counter", "SemAverageCounter"},
            { "AverageNumber", "SemAverageNumber"},
			{ "Average State", "SemAverageState"},
			{ "RrcFilterAlpha", "FilterAlpha" },
			{ "RrcFilterState", "RrcFilter"},
		};	
		#endregion
	}
}
