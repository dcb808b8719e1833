/*
 * Creates the parameters that the MSR SEM measurement and its result control share, each
 * identified by a key that the result control reads by the same string. Settings such as the
 * carrier frequency display type, the non-contiguous region and the measure-all-reference-carriers
 * flag are bound to SCPI commands and saved in sequence save/recall. Result values such as carrier
 * powers, max-power indexes and totals are not saved or recalled. An immediate action for applying
 * carrier configuration to offset limits is added directly to the data dictionary with its own
 * SCPI command.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
	#region SelectDspValueType
	public class MsrSemStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Chooses whether the carrier table shows offset or absolute frequencies; the result
		/// control listens to its key, MsrCarrierFreqType.
		/// </summary>
		IEnumParameter _carrierFreqType;
		IAmplitudeParameterArray _carrierPowers;
		IIntParameter _maxCarrierPowerIndex;      //maxIndex in SB1, the first Sb
		IIntParameter _maxCarrierPowerIndexSB2;      //maxIndex in SB2, the second Sb
		IAmplitudeParameter _carrierTotalPower;
		IFrequencyParameter _carrierTotalBandwidth;
		IAmplitudeParameter _carrierTotalPSD;
		IEnumParameter _nonContiguousMeasRegion;
		IBooleanParameter _measAllRefCarriers;

		public MsrSemStateFactory()
			: base("MsrSemStateFactory")
		{
			// The default is Offset, so the carrier table shows offset frequencies until another
			// type is selected.
			_carrierFreqType = new EnumParameter<CarrierFreqType>(true, null);
			_carrierFreqType.Key = "MsrCarrierFreqType";
			_carrierFreqType.DefaultValue = CarrierFreqType.Offset;
			_carrierFreqType.SaveRecallType = SaveRecallType.Sequence;
			SetScpiCommand(_carrierFreqType, ":DISPlay:SEMask:VIEW1:WINDow1:CINFormation:FREQuency");

			// Holds per-carrier results; the result control guards each read by this array's size
			// because it can differ from NumOfCarriers.
			_carrierPowers = new AmplitudeParameterArray() { };
			_carrierPowers.Key = MsrSemNameStrings.SemCarrierPowers;
			_carrierPowers.SaveRecallType = SaveRecallType.None;

			_maxCarrierPowerIndex = new IntParameter();
			_maxCarrierPowerIndex.Key = MsrSemNameStrings.MaxCarrierPowerIndex;
			_maxCarrierPowerIndex.SaveRecallType = SaveRecallType.None;

			_maxCarrierPowerIndexSB2 = new IntParameter();
			_maxCarrierPowerIndexSB2.Key = MsrSemNameStrings.MaxCarrierPowerIndexSB2;
			_maxCarrierPowerIndexSB2.SaveRecallType = SaveRecallType.None;

			_carrierTotalPower = new AmplitudeParameter();
			_carrierTotalPower.Key = MsrSemNameStrings.CarrierTotalPower;
			_carrierTotalPower.FormatString = "{0:F2} " + "dBm";
			_carrierTotalPower.SaveRecallType = SaveRecallType.None;
			// Starts at negative infinity, with NaN allowed, so an unmeasured total has a defined
			// value before any measurement writes one.
			_carrierTotalPower.Value = double.NegativeInfinity;
			_carrierTotalPower.NanAllowed = true;

			_carrierTotalBandwidth = new FrequencyParameter();
			_carrierTotalBandwidth.Key = MsrSemNameStrings.CarrierTotalPsdBandwidth;
			_carrierTotalBandwidth.SaveRecallType = SaveRecallType.None;
			_carrierTotalBandwidth.Value = double.NegativeInfinity;
			_carrierTotalBandwidth.NanAllowed = true;

			_carrierTotalPSD = new AmplitudeParameter();
			_carrierTotalPSD.Key = MsrSemNameStrings.CarrierTotalPsd;
			_carrierTotalPSD.FormatString = "{0:F2} " + "dBm";
			_carrierTotalPSD.SaveRecallType = SaveRecallType.None;
			_carrierTotalPSD.Value = double.NegativeInfinity;
			_carrierTotalPSD.NanAllowed = true;

			// Added to DataDictionary under its key here, unlike the fields above, and bound to an
			// immediate SCPI command.
			ImmediateAction applyCarrConfToOffsLimitForSem = new ImmediateAction();
			DataDictionary.Add("ApplyCarrConfToOffsLimitForSem", applyCarrConfToOffsLimitForSem);
			SetScpiCommand(applyCarrConfToOffsLimitForSem, "[:SENSe]:SEMask:MCONdition:IMMediate");

			// Non-contiguous measurement region, defaulting to Inner and saved in sequence
			// save/recall.
			_nonContiguousMeasRegion = new EnumParameter<InterferenceRegionType>(true, null);
			_nonContiguousMeasRegion.Key = "NonContiguousMeasRegion";
			_nonContiguousMeasRegion.SaveRecallType = SaveRecallType.Sequence;
			_nonContiguousMeasRegion.DefaultValue = BriroDor.Measurements.Msr.InterferenceRegionType.Inner;
			SetScpiCommand(_nonContiguousMeasRegion, "[:SENSe]:SEMask:NCONtiguous:REGion");

			_measAllRefCarriers = new BooleanParameter();
			_measAllRefCarriers.Key = "MeasAllRefCarriers";
			_measAllRefCarriers.DefaultValue = false;
			// The value starts at its default of false, so the result control shows "---" for
			// carriers whose measure text is "Off".
			_measAllRefCarriers.Value = _measAllRefCarriers.DefaultValue;
			_measAllRefCarriers.SaveRecallType = SaveRecallType.Sequence;
			SetScpiCommand(_measAllRefCarriers, "[:SENSe]:SEMask:CARRier:MEASure:ALL");
		}
	}
	#endregion
	
	#region NameStrings
	/// <summary>
	/// Key strings shared by this factory and the result control; changing one changes the
	/// dictionary lookup on both sides.
	/// </summary>
	public class MsrSemNameStrings
	{
		public const string SemCarrierPowers = "SemCarrierPowers"; ///< DataOject name for Carrier Powers (maximum number of carriers that can be measured)
		public const string MaxCarrierPowerIndex = "MaxCarrierPowerIndex"; //Shared by SEM and MSR
		public const string MaxCarrierPowerIndexSB2 = "MaxCarrierPowerIndexSB2";
		public const string CarrierTotalPower = "CarrierTotalPower";
		public const string CarrierTotalPsdBandwidth = "CarrierTotalPsdBandwidth";
		public const string CarrierTotalPsd = "CarrierTotalPsd";
	}
	#endregion
}
