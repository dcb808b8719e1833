using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Interfaces.MultiCarrier
{
	/// <summary>
	/// One view of carrier settings shared by the multi-carrier measurements.
	/// </summary>
	public interface ICommonParametersAdapter
	{
		#region TX/RX SETTINGS
		IEnumParameter LinkDirection { get; }
		IFrequencyParameter CenterFreqOffset { get; }
		IFrequencyParameter CarrierRefFreq { get; }

		IIntParameter NumOfCarriers { get; }
		/// <summary>
		/// A plain int, unlike NumOfCarriers, and may be lower than it when some carrier states are
		/// off.
		/// </summary>
		int NumOfActiveCarriers { get; }

		#endregion TX/RX SETTINGS

		#region MULTIPLE CARRIER SETTINGS
		/// <summary>
		/// Typed as object, so callers must cast it to the type the implementation supplies.
		/// </summary>
		object SelectedCarrier { get; } 

		IFrequencyParameterArray CarrierFreqOffsetArray { get; }
		IBooleanParameterArray CarrierStateArray { get; }

		IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary MeasDataDic);

        bool InterferencePresent { get; }

        /// <summary>
        /// Start and Stop have a meaning only while InterferencePresent is true.
        /// </summary>
        double InterferenceStartFrequency { get; }

        double InterferenceStopFrequency { get; }

		#region SINGLE CARRIER SETTINGS


		/// <summary>
		/// Carrier methods take a carrier index; CarrierSubblockIndex maps that index to the
		/// subblock index used by the subblock methods.
		/// </summary>
		double CarrierFreq(int index);
		string CarrierAbsFreqFormattedValue(int index);

		double CarrierChpIntegBw(int index);
		string CarrierChpIntegBwText(int index);

		bool CarrierState(int index);
		double CarrierBW(int index);
		string CarrierBWText(int index);
		string CarrierParamSetName(int index);
		string CarrierRadioFormat(int index);
		string CarrierAttributeAnnotation(int index);
		string CarrierName(int index);
		int CarrierSubblockIndex(int index);

		double CarrierACPMeasNoiseBW(int index);
		string CarrierACPMeasNoiseBWText(int index);
		string CarrierSEMIntegBWText(int index);
		double CarrierSEMIntegBW(int index);

		string CarrierRRCFilterStateText(int index);

		/// <summary>
		/// Takes the index of the lower subblock and gives the gap above it.
		/// </summary>
		double SubblockGap(int lowerSubblockIndex);

		double SubblockBw(int subblockIndex);
		double SubblockCenterFreq(int subblockIndex);

		bool IsSubblockGapExists { get; }
		/// <summary>
		/// Entries are nullable, so a slot may hold no carrier index.
		/// </summary>
		List<int?> LowerSubblockCarrierIndicies { get; }
		List<int?> UpperSubblockCarrierIndicies { get; }
		int LowestCarrierIndexInLowerSB { get; }
		int HighestCarrierIndexInLowerSB { get; }
		int LowestCarrierIndexInUpperSB { get; }
		int HighestCarrierIndexInUpperSB { get; }

		#endregion SINGLE CARRIER SETTINGS
		#endregion MULTIPLE CARRIER SETTINGS

		int NumParameterSets { get; }
		/// <summary>
		/// The index is a parameter-set index below NumParameterSets, not a carrier index.
		/// </summary>
		IEnumParameter DemodLteBw(int paramSetIndex);

		/// <summary>
		/// The boundary depends on the offset definition type passed in.
		/// </summary>
		double UpperSideBoundaryFreq(OffsetFreqDefineType offsetType);
		double LowerSideBoundaryFreq(OffsetFreqDefineType offsetType);

		// Frequencies for offset frequency definitions that are not stored in the instrument
		bool IsAllocationContiguous { get; }

		double ChanPowerSpan { get; }
		double ChanPowerCenterFreq { get; }
		double McRFBW { get; }
		double McRFBWCenterFreq { get; }
		double AcpCarriersSpan { get; }
		double UpperCarrierChanSpacing { get; }
		double LowerCarrierChanSpacing { get; }

		/// <summary>
		/// PSD trace visibility is dependent on selected measurement and selected carrier direction. IbspMain disables the button, and EVM disables PSD measurement type.
		/// SemQuickSettings depends on both of them.
		/// </summary>
		bool PsdVisible { get; }

		// Power Summary table visibility is dependent on enabled measurements and FBRM instance being present, enabling it in EVM, disabling IbspHost FBRM and others. 
		// IOM uses this to decide whether to show PowerSummaryMarkers in Display Menu
		bool PowerSummaryVisible { get; }

		/// <summary>
		/// Covers non-contiguous aggregated channel bandwidth only; demodulation support is not
		/// included.
		/// </summary>
		bool AggregatedChanBwSupported { get; }   //CA support of non-contiguous aggregated channel BW (up to 400MHz) not including demod capability.
	}
}
