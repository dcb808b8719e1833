/*
 * Registers, for one acquisition and one analysis step, one display entry per 1xEvdo modulation
 * accuracy result with m_SAMManager. The method builds a single category string, then makes forty
 * GetMeasurementInfo calls and passes each result to AddMeasInfo in the order written. Every entry
 * gets GetMeasurementResult as its text handler and a five-item object array: the ModAcc1xEvdo
 * bitmap member, a result identifier, a pass/fail identifier or null, and the two zero-based
 * indices. Entries that have a pass/fail identifier also get GetPassFailResult as a handler, and
 * the others pass null there. Each entry keeps the same index pair the caller passed.
 */
using System.Resources;

using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Dsp;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	/// <summary>
	/// This class adds analysis capabilities to the Spectrum Analyzer user interface
	/// </summary>
	public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
	{
		/// <summary>
		/// Both indices arrive zero-based, and nothing here checks their range. The same pair is
		/// stored in all forty object arrays and is shifted to 1-based numbers only for the
		/// category string. Nothing here looks for entries already added for this pair, so repeated
		/// calls make forty more AddMeasInfo calls each time.
		/// </summary>
		private void Add1xEvdoModAccMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
		{
			// The string is built once and shared by every entry below, so all forty carry the
			// same category. For example, AcquisitionIndex 0 and AnalysisStepIndex 2 give
			// GetCategoryString(1, 3, "XEV_Mod_Acc"), while each object array still holds 0 and 2.
			string CategoryString = GetCategoryString( AcquisitionIndex + 1, AnalysisStepIndex + 1, "XEV_Mod_Acc" );

			// Each call below uses the same argument layout: category, a label looked up by
			// resource key, three flag values, null, the text handler, a pass/fail handler or
			// null, null, and the object array. The third flag is m_TrueParameter exactly in the
			// entries that also supply GetPassFailResult and a pass/fail identifier, so keep these
			// three in step when editing an entry. Here OverallPassFail fills both the result slot
			// and the pass/fail slot, so one identifier serves as both the shown value and its
			// verdict.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Overall_Pass_Fail" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.OverallPassFail, ListSequencer1xEvdoModAccResults.OverallPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// RmsEvm is paired with its own RmsEvmPassFail identifier. Every entry with
			// GetPassFailResult follows this value-plus-verdict pairing.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_RMS_EVM" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.RmsEvm, ListSequencer1xEvdoModAccResults.RmsEvmPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// PeakEvm follows the same checked pattern, pairing its value with PeakEvmPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Peak_EVM" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PeakEvm, ListSequencer1xEvdoModAccResults.PeakEvmPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// This is the first value-only entry: the third flag is m_FalseParameter, the
			// pass/fail handler is null and the array's third slot is null. The array still has
			// five items, so the indices stay at positions 3 and 4 whether or not a verdict is
			// present.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Mag_Error" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.MagError, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// PhaseError is value-only, like MagError above.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Phase_Error" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PhaseError, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// IqOffset is value-only and ends the first run of entries without a verdict.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_IQ_Offset" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.IqOffset, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// FreqError returns to the checked pattern, pairing FreqError with FreqErrorPassFail
			// and supplying GetPassFailResult.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Freq_Error" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.FreqError, ListSequencer1xEvdoModAccResults.FreqErrorPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// Rho is paired with RhoPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Rho" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.Rho, ListSequencer1xEvdoModAccResults.RhoPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// PeakCde carries PeakCdePassFail, but the channel number on the next line does not.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Pk_CDE" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PeakCde, ListSequencer1xEvdoModAccResults.PeakCdePassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// PeakCdeChannel is shown without a verdict, even though it sits beside the checked
			// PeakCde entry.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Pk_CDE_Chan_Num" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PeakCdeChannel, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// ActiveChannels is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Active_Channels" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.ActiveChannels, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// PilotOffset carries PilotOffsetPassFail and a pass/fail handler.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Pilot_Offset" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PilotOffset, ListSequencer1xEvdoModAccResults.PilotOffsetPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// MaxInactiveCdp is paired with MaxInactiveCdpPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Max_Inactive_CDP" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.MaxInactiveCdp, ListSequencer1xEvdoModAccResults.MaxInactiveCdpPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// From here to the DSC entries, every relative power entry carries a PassFail
			// identifier and GetPassFailResult. Every absolute power entry, starting with
			// PilotPower, is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Pilot_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PilotPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// RriPower is an absolute value with no verdict. Its relative counterpart follows on
			// the next line.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_RRI_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.RriPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// RriRelativePower is paired with RriRelativePowerPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_RRI_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.RriRelativePower, ListSequencer1xEvdoModAccResults.RriRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// DrcPower is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_DRC_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DrcPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// DrcRelativePower is checked through DrcRelativePowerPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_DRC_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DrcRelativePower, ListSequencer1xEvdoModAccResults.DrcRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// AckPower is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_ACK_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.AckPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// AckRelativePower is checked through AckRelativePowerPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_ACK_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.AckRelativePower, ListSequencer1xEvdoModAccResults.AckRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// DataPower is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Data_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DataPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// DataChannelRelativePower is paired with DataChannelRelativePowerPassFail. Its
			// resource key adds "Channel", unlike the shorter absolute key above it.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Data_Channel_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DataChannelRelativePower, ListSequencer1xEvdoModAccResults.DataChannelRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// AuxPilotPower is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Aux_Pilot_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.AuxPilotPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// AuxPilotChannelRelativePower carries AuxPilotChannelRelativePowerPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Aux_Pilot_Channel_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.AuxPilotChannelRelativePower, ListSequencer1xEvdoModAccResults.AuxPilotChannelRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// TotalPower has no relative counterpart in this method and is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Total_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.TotalPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// PilotRriPower is value-only and has no relative entry here.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Pilot_RRI_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.PilotRriPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// DscChannelPower is value-only. Its relative counterpart on the next line is the last
			// entry in the method that carries a verdict.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_DSC_Channel_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DscChannelPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// DscChannelRelativePower is the fourteenth and final entry with GetPassFailResult;
			// the other twenty-six pass null for it.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_DSC_Channel_Relative_Power" ), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), new UpdateDisplayPassFailHandler( GetPassFailResult ), null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.DscChannelRelativePower, ListSequencer1xEvdoModAccResults.DscChannelRelativePowerPassFail, AcquisitionIndex, AnalysisStepIndex } ) );
			// Every half-slot entry from here to the end is value-only. None has m_TrueParameter
			// as the third flag, a pass/fail handler or a pass/fail identifier, even where the
			// matching full result above has one, as with RmsEvm, PeakEvm and Rho.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_RMS_EVM" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotRmsEvm, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotPeakEvm is value-only, unlike PeakEvm above.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Peak_EVM" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotPeakEvm, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotMagError is value-only, matching MagError above.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Mag_Error" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotMagError, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotPhaseError is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Phase_Error" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotPhaseError, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// Each label key and result identifier are paired only in these calls. Renaming either
			// one means editing the matching line, as here, where HalfSlotIqOriginOffset uses a
			// different key from the IqOffset entry.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_IQ_Origin_Offset" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotIqOriginOffset, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotFreqError is value-only, although FreqError above is checked.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Freq_Error" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotFreqError, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotRho is value-only, although Rho above has RhoPassFail.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Rho" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotRho, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotPeakCde is value-only.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Peak_CDE" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotPeakCde, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// This key ends in "_Chan", while the full-result key above ends in "_Chan_Num". Keys
			// must match the resource names exactly, because ResourceManager.GetString returns
			// null for a name it cannot find.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Peak_CDE_Chan" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotPeakCdeChannel, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotActiveChannels uses the key "Mod_Acc_Half_Slot_Active_Chan". This is shorter
			// than the full-result key, so any change to resource names must follow each key
			// exactly.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Active_Chan" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotActiveChannels, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotPilotOffset is value-only, although PilotOffset above is checked.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Pilot_Offset" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotPilotOffset, null, AcquisitionIndex, AnalysisStepIndex } ) );
			// HalfSlotTotalPower is the fortieth and last entry. A new result needs the same
			// five-item array shape, and the same flag, handler and identifier pairing, so the
			// indices stay at positions 3 and 4.
			m_SAMManager.AddMeasInfo( GetMeasurementInfo( CategoryString, m_ResourceManager.GetString( "Mod_Acc_Half_Slot_Total_Power" ), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler( GetMeasurementResult ), null, null, new object[] { ListSequencerMeasBitMap.ModAcc1xEvdo, ListSequencer1xEvdoModAccResults.HalfSlotTotalPower, null, AcquisitionIndex, AnalysisStepIndex } ) );
		}
	}
}
