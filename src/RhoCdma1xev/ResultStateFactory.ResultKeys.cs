/*
 * Names every result held by the Rho result state factory and keeps all of them out of saved
 * states, in a single private Initialize method. The method sets two properties on each result
 * field, a string Key and SaveRecallType.None, and then sets the pass/fail flag to false. The keys
 * form a grid: a prefix for the kind of result (none, Avg, PkHold, Slot, Latest) and a suffix for
 * the channel type (_pilot, _MAC, _data, _preamble, _all1, _all2, _disp). Scalar results sit in
 * m_sres fields and traces and vectors in m_vres fields. Initialize reads no input and touches
 * only these instance fields, so it must run before anything looks a result up by these strings.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
	/// <summary>
	/// State Factory for Rho
	/// adds the result data to the Measurement objects
	/// </summary>
	public partial class ResultStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Gives every result of this measurement its lookup key and sets its save/recall type to
		/// None, so no result is written to a saved state or restored from one. Each result takes
		/// two lines, a key and a save/recall type. A new result needs both lines, or it keeps
		/// whatever default its own type gives it.
		/// </summary>
		private void Initialize()
		{
			// Most keys are written with one space before and one after the name. Code that looks
			// a result up by key has to use exactly the same padded string.
			m_sresEvmRms.Key = " EvmRms ";
			// EvmRms opens the sequence that every later set follows: EvmRms, EvmPeak, MagError,
			// PhaseError, IqOffset, FrequencyError and Rho, in that order. Keeping a new set in
			// the same order makes it easier to check that no figure was skipped.
			m_sresEvmRms.SaveRecallType = SettingSaveRecallType.None;
			// The unprefixed names below are the latest single results. The Avg, PkHold, Slot and
			// _disp sets that follow repeat many of the same quantities under their own keys, so
			// each key must stay unique across all sets.
			m_sresEvmPeak.Key = " EvmPeak ";
			// EvmPeak and EvmRms are separate results under separate keys. Setting one leaves the
			// other unchanged.
			m_sresEvmPeak.SaveRecallType = SettingSaveRecallType.None;
			m_sresMagError.Key = " MagError ";
			m_sresMagError.SaveRecallType = SettingSaveRecallType.None;
			m_sresPhaseError.Key = " PhaseError ";
			m_sresPhaseError.SaveRecallType = SettingSaveRecallType.None;
			m_sresIqOffset.Key = " IqOffset ";
			m_sresIqOffset.SaveRecallType = SettingSaveRecallType.None;
			// The key spells out FrequencyError in full here and in every prefixed set. The vector
			// results further down use shorter spellings such as MagErr and PhaseErr, so scalar
			// and vector keys for the same quantity do not share a stem.
			m_sresFrequencyError.Key = " FrequencyError ";
			m_sresFrequencyError.SaveRecallType = SettingSaveRecallType.None;
			m_sresRho.Key = " Rho ";
			m_sresRho.SaveRecallType = SettingSaveRecallType.None;
			// This scalar key is plural, " ActiveChannels ". The vector result m_vresActiveChannel
			// further down uses the singular " ActiveChannel ". They are two distinct entries, and
			// a lookup has to use the exact spelling of the one it wants.
			m_sresActiveChannels.Key = " ActiveChannels ";
			m_sresActiveChannels.SaveRecallType = SettingSaveRecallType.None;
			// TimeOffset is the eighth figure of the unprefixed set. The Avg, PkHold and Slot sets
			// keep TimeOffset directly after Rho as well, except the per-slot pilot, MAC and data
			// sets, which put NumActiveCh between them.
			m_sresTimeOffset.Key = " TimeOffset ";
			m_sresTimeOffset.SaveRecallType = SettingSaveRecallType.None;
			// The All1 and All2 results carry only the seven modulation figures: EVM rms and peak,
			// magnitude and phase error, IQ offset, frequency error and rho. They have no time
			// offset and no code-domain figures.
			m_sresEvmRmsAll1.Key = " EvmRmsAll1 ";
			m_sresEvmRmsAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresEvmPeakAll1.Key = " EvmPeakAll1 ";
			m_sresEvmPeakAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresMagErrorAll1.Key = " MagErrorAll1 ";
			m_sresMagErrorAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPhaseErrorAll1.Key = " PhaseErrorAll1 ";
			m_sresPhaseErrorAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresIqOffsetAll1.Key = " IqOffsetAll1 ";
			m_sresIqOffsetAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresFrequencyErrorAll1.Key = " FrequencyErrorAll1 ";
			m_sresFrequencyErrorAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresRhoAll1.Key = " RhoAll1 ";
			m_sresRhoAll1.SaveRecallType = SettingSaveRecallType.None;
			m_sresEvmRmsAll2.Key = " EvmRmsAll2 ";
			m_sresEvmRmsAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresEvmPeakAll2.Key = " EvmPeakAll2 ";
			m_sresEvmPeakAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresMagErrorAll2.Key = " MagErrorAll2 ";
			m_sresMagErrorAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPhaseErrorAll2.Key = " PhaseErrorAll2 ";
			m_sresPhaseErrorAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresIqOffsetAll2.Key = " IqOffsetAll2 ";
			m_sresIqOffsetAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresFrequencyErrorAll2.Key = " FrequencyErrorAll2 ";
			m_sresFrequencyErrorAll2.SaveRecallType = SettingSaveRecallType.None;
			m_sresRhoAll2.Key = " RhoAll2 ";
			m_sresRhoAll2.SaveRecallType = SettingSaveRecallType.None;
			// Per-type active-channel counts in this unprefixed set exist only for pilot, MAC and
			// data; there is no preamble count here. The key writes the type as Mac, while the
			// suffixed sets below write _MAC in upper case, so a key built from a type name must
			// follow the spelling of the set it targets.
			m_sresActiveChannelsPilot.Key = " ActiveChannelsPilot ";
			m_sresActiveChannelsPilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresActiveChannelsMac.Key = " ActiveChannelsMac ";
			m_sresActiveChannelsMac.SaveRecallType = SettingSaveRecallType.None;
			m_sresActiveChannelsData.Key = " ActiveChannelsData ";
			m_sresActiveChannelsData.SaveRecallType = SettingSaveRecallType.None;
			// The preamble is described by two scalars, its length and its MAC index. The per-slot
			// set adds SlotPreambleLength and SlotPreambleIndex, and the Latest set adds
			// LatestPreambleLen and LatestPreambleMacIndex. Each of these spellings is its own
			// key.
			m_sresPreambleLength.Key = " PreambleLength ";
			m_sresPreambleLength.SaveRecallType = SettingSaveRecallType.None;
			m_sresPreambleMacIndex.Key = " PreambleMacIndex ";
			m_sresPreambleMacIndex.SaveRecallType = SettingSaveRecallType.None;
			// These three power figures are the head entries of the four-part groups that the Avg,
			// PkHold and Slot sets keep together. In this unprefixed set the matching Level, Index
			// and Axis entries come later, after the peak code-domain results, so a change to one
			// group has to be made in both places.
			m_sresMaxMacInactivePower.Key = " MaxMacInactivePower ";
			m_sresMaxMacInactivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresMaxDataActivePower.Key = " MaxDataActivePower ";
			m_sresMaxDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresMinDataActivePower.Key = " MinDataActivePower ";
			m_sresMinDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			// FirstSlotNum has no Avg, PkHold, Slot or _disp counterpart. It is the only entry of
			// its kind.
			m_sresFirstSlotNum.Key = " FirstSlotNum ";
			m_sresFirstSlotNum.SaveRecallType = SettingSaveRecallType.None;
			// The Burst variants have keys separate from the plain active-channel and preamble
			// results above them. The two sets are distinct entries, not aliases of each other.
			m_sresActiveChannelsPilotBurst.Key = " ActiveChannelsPilotBurst ";
			// The Burst keys put Burst at the end of the name, not as a prefix like Avg or Slot. A
			// key built by prefixing will not reach them.
			m_sresActiveChannelsPilotBurst.SaveRecallType = SettingSaveRecallType.None;
			m_sresActiveChannelsMacBurst.Key = " ActiveChannelsMacBurst ";
			m_sresActiveChannelsMacBurst.SaveRecallType = SettingSaveRecallType.None;
			m_sresActiveChannelsDataBurst.Key = " ActiveChannelsDataBurst ";
			m_sresActiveChannelsDataBurst.SaveRecallType = SettingSaveRecallType.None;
			m_sresPreambleLengthBurst.Key = " PreambleLengthBurst ";
			m_sresPreambleLengthBurst.SaveRecallType = SettingSaveRecallType.None;
			m_sresPreambleMacIndexBurst.Key = " PreambleMacIndexBurst ";
			m_sresPreambleMacIndexBurst.SaveRecallType = SettingSaveRecallType.None;
			// The unprefixed peak code-domain result is spelled Cde in mixed case and has only
			// Level and Index parts. The Avg, PkHold, Slot and _disp sets spell it PkCDE and add a
			// CodeAxis part.
			m_sresPeakCde.Key = " PeakCde ";
			m_sresPeakCde.SaveRecallType = SettingSaveRecallType.None;
			// In this set the Level key comes before the Index key. The Avg, PkHold, Slot and
			// _disp sets list CodeIndex before CodeLevel. The order of the assignments has no
			// effect on lookups; only the strings have to match.
			m_sresPeakCdeCodeLevel.Key = " PeakCdeCodeLevel ";
			m_sresPeakCdeCodeLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresPeakCdeCodeIndex.Key = " PeakCdeCodeIndex ";
			m_sresPeakCdeCodeIndex.SaveRecallType = SettingSaveRecallType.None;
			// PeakActiveCde and its two parts appear only in this unprefixed set. None of the
			// prefixed sets has an active-only peak code-domain entry.
			m_sresPeakActiveCde.Key = " PeakActiveCde ";
			m_sresPeakActiveCde.SaveRecallType = SettingSaveRecallType.None;
			m_sresPeakActiveCdeCodeLevel.Key = " PeakActiveCdeCodeLevel ";
			m_sresPeakActiveCdeCodeLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresPeakActiveCdeCodeIndex.Key = " PeakActiveCdeCodeIndex ";
			m_sresPeakActiveCdeCodeIndex.SaveRecallType = SettingSaveRecallType.None;
			// Level, Index and Axis complete MaxMacInactivePower into the same four-part group
			// that the prefixed sets hold together. The key reads Inactive for the MAC group and
			// Active for the two data groups that follow.
			m_sresMaxMacInactiveLevel.Key = " MaxMacInactiveLevel ";
			m_sresMaxMacInactiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresMaxMacInactiveIndex.Key = " MaxMacInactiveIndex ";
			m_sresMaxMacInactiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresMaxMacInactiveAxis.Key = " MaxMacInactiveAxis ";
			m_sresMaxMacInactiveAxis.SaveRecallType = SettingSaveRecallType.None;
			// The maximum over active data channels, in Level, Index and Axis parts that match
			// MaxDataActivePower.
			m_sresMaxDataActiveLevel.Key = " MaxDataActiveLevel ";
			m_sresMaxDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresMaxDataActiveIndex.Key = " MaxDataActiveIndex ";
			m_sresMaxDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresMaxDataActiveAxis.Key = " MaxDataActiveAxis ";
			m_sresMaxDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;
			// The minimum over active data channels. It has no MAC counterpart: only the maximum
			// is kept for inactive MAC channels, and only active channels are kept for data.
			m_sresMinDataActiveLevel.Key = " MinDataActiveLevel ";
			m_sresMinDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresMinDataActiveIndex.Key = " MinDataActiveIndex ";
			m_sresMinDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresMinDataActiveAxis.Key = " MinDataActiveAxis ";
			m_sresMinDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;
			// MeanPower occurs only once, with no Avg, PkHold, Slot or _disp counterpart.
			m_sresMeanPower.Key = " MeanPower ";
			m_sresMeanPower.SaveRecallType = SettingSaveRecallType.None;

			// Averages in Avg mode
			m_sresAvgEvmRms_pilot.Key = " AvgEvmRms_pilot ";
			// The Avg pilot set has fourteen entries: the seven modulation figures, TimeOffset,
			// PkCDE with its CodeIndex, CodeLevel and CodeAxis parts, then MaxChTimingOffset and
			// MaxChPhaseOffset. The suffix for this type is lower case, _pilot.
			m_sresAvgEvmRms_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_pilot.Key = " AvgEvmPeak_pilot ";
			m_sresAvgEvmPeak_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_pilot.Key = " AvgMagError_pilot ";
			m_sresAvgMagError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_pilot.Key = " AvgPhaseError_pilot ";
			m_sresAvgPhaseError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_pilot.Key = " AvgIqOffset_pilot ";
			m_sresAvgIqOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_pilot.Key = " AvgFrequencyError_pilot ";
			m_sresAvgFrequencyError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_pilot.Key = " AvgRho_pilot ";
			m_sresAvgRho_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_pilot.Key = " AvgTimeOffset_pilot ";
			m_sresAvgTimeOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			// The prefixed sets write PkCDE with upper-case CDE. The unprefixed set writes
			// PeakCde. Code that builds these keys by joining a prefix, a name and a suffix needs
			// the PkCDE form.
			m_sresAvgPkCDE_pilot.Key = " AvgPkCDE_pilot ";
			m_sresAvgPkCDE_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeIndex_pilot.Key = " AvgPkCDECodeIndex_pilot ";
			m_sresAvgPkCDECodeIndex_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeLevel_pilot.Key = " AvgPkCDECodeLevel_pilot ";
			m_sresAvgPkCDECodeLevel_pilot.SaveRecallType = SettingSaveRecallType.None;
			// The CodeAxis part exists in every prefixed pilot, MAC, data, preamble and _disp set,
			// but not in the unprefixed PeakCde group.
			m_sresAvgPkCDECodeAxis_pilot.Key = " AvgPkCDECodeAxis_pilot ";
			m_sresAvgPkCDECodeAxis_pilot.SaveRecallType = SettingSaveRecallType.None;
			// MaxChTimingOffset and MaxChPhaseOffset close the fourteen-entry pattern. They are
			// missing from the all1 and all2 sets and from the per-slot pilot and preamble sets.
			m_sresAvgMaxChTimingOffset_pilot.Key = " AvgMaxChTimingOffset_pilot ";
			m_sresAvgMaxChTimingOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChPhaseOffset_pilot.Key = " AvgMaxChPhaseOffset_pilot ";
			m_sresAvgMaxChPhaseOffset_pilot.SaveRecallType = SettingSaveRecallType.None;

			// The MAC, data and preamble sets that follow repeat the pilot set's fourteen entries
			// in the same order. Only the suffix changes, and it is part of the key.
			m_sresAvgEvmRms_MAC.Key = " AvgEvmRms_MAC ";
			// Among the type suffixes only _MAC is upper case; _pilot, _data and _preamble are
			// lower case. A key formed by appending a type name has to keep this mix.
			m_sresAvgEvmRms_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_MAC.Key = " AvgEvmPeak_MAC ";
			m_sresAvgEvmPeak_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_MAC.Key = " AvgMagError_MAC ";
			m_sresAvgMagError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_MAC.Key = " AvgPhaseError_MAC ";
			m_sresAvgPhaseError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_MAC.Key = " AvgIqOffset_MAC ";
			m_sresAvgIqOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_MAC.Key = " AvgFrequencyError_MAC ";
			m_sresAvgFrequencyError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_MAC.Key = " AvgRho_MAC ";
			m_sresAvgRho_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_MAC.Key = " AvgTimeOffset_MAC ";
			m_sresAvgTimeOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDE_MAC.Key = " AvgPkCDE_MAC ";
			m_sresAvgPkCDE_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeIndex_MAC.Key = " AvgPkCDECodeIndex_MAC ";
			m_sresAvgPkCDECodeIndex_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeLevel_MAC.Key = " AvgPkCDECodeLevel_MAC ";
			m_sresAvgPkCDECodeLevel_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeAxis_MAC.Key = " AvgPkCDECodeAxis_MAC ";
			m_sresAvgPkCDECodeAxis_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChTimingOffset_MAC.Key = " AvgMaxChTimingOffset_MAC ";
			m_sresAvgMaxChTimingOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChPhaseOffset_MAC.Key = " AvgMaxChPhaseOffset_MAC ";
			m_sresAvgMaxChPhaseOffset_MAC.SaveRecallType = SettingSaveRecallType.None;

			// The Avg data set follows the same fourteen names with the _data suffix. In the Slot
			// family the data set adds a modulation-scheme entry, but this Avg set does not.
			m_sresAvgEvmRms_data.Key = " AvgEvmRms_data ";
			m_sresAvgEvmRms_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_data.Key = " AvgEvmPeak_data ";
			m_sresAvgEvmPeak_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_data.Key = " AvgMagError_data ";
			m_sresAvgMagError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_data.Key = " AvgPhaseError_data ";
			m_sresAvgPhaseError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_data.Key = " AvgIqOffset_data ";
			m_sresAvgIqOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_data.Key = " AvgFrequencyError_data ";
			m_sresAvgFrequencyError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_data.Key = " AvgRho_data ";
			m_sresAvgRho_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_data.Key = " AvgTimeOffset_data ";
			m_sresAvgTimeOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDE_data.Key = " AvgPkCDE_data ";
			m_sresAvgPkCDE_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeIndex_data.Key = " AvgPkCDECodeIndex_data ";
			m_sresAvgPkCDECodeIndex_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeLevel_data.Key = " AvgPkCDECodeLevel_data ";
			m_sresAvgPkCDECodeLevel_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeAxis_data.Key = " AvgPkCDECodeAxis_data ";
			m_sresAvgPkCDECodeAxis_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChTimingOffset_data.Key = " AvgMaxChTimingOffset_data ";
			m_sresAvgMaxChTimingOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChPhaseOffset_data.Key = " AvgMaxChPhaseOffset_data ";
			m_sresAvgMaxChPhaseOffset_data.SaveRecallType = SettingSaveRecallType.None;

			// The Avg preamble set completes the four channel types that carry the full fourteen
			// entries. all1 and all2 come next with fewer.
			m_sresAvgEvmRms_preamble.Key = " AvgEvmRms_preamble ";
			m_sresAvgEvmRms_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_preamble.Key = " AvgEvmPeak_preamble ";
			m_sresAvgEvmPeak_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_preamble.Key = " AvgMagError_preamble ";
			m_sresAvgMagError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_preamble.Key = " AvgPhaseError_preamble ";
			m_sresAvgPhaseError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_preamble.Key = " AvgIqOffset_preamble ";
			m_sresAvgIqOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_preamble.Key = " AvgFrequencyError_preamble ";
			m_sresAvgFrequencyError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_preamble.Key = " AvgRho_preamble ";
			m_sresAvgRho_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_preamble.Key = " AvgTimeOffset_preamble ";
			m_sresAvgTimeOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDE_preamble.Key = " AvgPkCDE_preamble ";
			m_sresAvgPkCDE_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeIndex_preamble.Key = " AvgPkCDECodeIndex_preamble ";
			m_sresAvgPkCDECodeIndex_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeLevel_preamble.Key = " AvgPkCDECodeLevel_preamble ";
			m_sresAvgPkCDECodeLevel_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeAxis_preamble.Key = " AvgPkCDECodeAxis_preamble ";
			m_sresAvgPkCDECodeAxis_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChTimingOffset_preamble.Key = " AvgMaxChTimingOffset_preamble ";
			m_sresAvgMaxChTimingOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChPhaseOffset_preamble.Key = " AvgMaxChPhaseOffset_preamble ";
			m_sresAvgMaxChPhaseOffset_preamble.SaveRecallType = SettingSaveRecallType.None;

			// The all1 and all2 averages stop at time offset. There are no peak CDE or max-channel
			// entries for them, unlike the pilot, MAC, data and preamble sets.
			m_sresAvgEvmRms_all1.Key = " AvgEvmRms_all1 ";
			// Eight entries per all1 set: the seven modulation figures and TimeOffset. The suffix
			// is lower case, _all1, while the unprefixed keys above end in All1 with a capital A
			// and no underscore.
			m_sresAvgEvmRms_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_all1.Key = " AvgEvmPeak_all1 ";
			m_sresAvgEvmPeak_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_all1.Key = " AvgMagError_all1 ";
			m_sresAvgMagError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_all1.Key = " AvgPhaseError_all1 ";
			m_sresAvgPhaseError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_all1.Key = " AvgIqOffset_all1 ";
			m_sresAvgIqOffset_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_all1.Key = " AvgFrequencyError_all1 ";
			m_sresAvgFrequencyError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_all1.Key = " AvgRho_all1 ";
			m_sresAvgRho_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_all1.Key = " AvgTimeOffset_all1 ";
			m_sresAvgTimeOffset_all1.SaveRecallType = SettingSaveRecallType.None;
			
			// all2 repeats the all1 list entry for entry, so both sets change together when a
			// figure is added.
			m_sresAvgEvmRms_all2.Key = " AvgEvmRms_all2 ";
			m_sresAvgEvmRms_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgEvmPeak_all2.Key = " AvgEvmPeak_all2 ";
			m_sresAvgEvmPeak_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_all2.Key = " AvgMagError_all2 ";
			m_sresAvgMagError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_all2.Key = " AvgPhaseError_all2 ";
			m_sresAvgPhaseError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_all2.Key = " AvgIqOffset_all2 ";
			m_sresAvgIqOffset_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_all2.Key = " AvgFrequencyError_all2 ";
			m_sresAvgFrequencyError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_all2.Key = " AvgRho_all2 ";
			m_sresAvgRho_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_all2.Key = " AvgTimeOffset_all2 ";
			m_sresAvgTimeOffset_all2.SaveRecallType = SettingSaveRecallType.None;

			// The max/min active and inactive power figures each come in four parts: Power, Level,
			// Index and Axis. The same four-part pattern is repeated under the PkHold and Slot
			// prefixes.
			m_sresAvgMaxMacInactivePower.Key = " AvgMaxMacInactivePower ";
			// Twelve entries make up this group: three power figures (MAC inactive maximum, data
			// active maximum, data active minimum) times four parts (Power, Level, Index, Axis).
			// The keys have no type suffix, since each figure names its channel type itself.
			m_sresAvgMaxMacInactivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxMacInactiveLevel.Key = " AvgMaxMacInactiveLevel ";
			m_sresAvgMaxMacInactiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxMacInactiveIndex.Key = " AvgMaxMacInactiveIndex ";
			m_sresAvgMaxMacInactiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxMacInactiveAxis.Key = " AvgMaxMacInactiveAxis ";
			m_sresAvgMaxMacInactiveAxis.SaveRecallType = SettingSaveRecallType.None;
			// The data-active maximum group, in the same Power, Level, Index and Axis order as the
			// MAC group above.
			m_sresAvgMaxDataActivePower.Key = " AvgMaxDataActivePower ";
			m_sresAvgMaxDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxDataActiveLevel.Key = " AvgMaxDataActiveLevel ";
			m_sresAvgMaxDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxDataActiveIndex.Key = " AvgMaxDataActiveIndex ";
			m_sresAvgMaxDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxDataActiveAxis.Key = " AvgMaxDataActiveAxis ";
			m_sresAvgMaxDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;
			// The data-active minimum group is the last of the three. The PkHold and Slot sets end
			// with the same group.
			m_sresAvgMinDataActivePower.Key = " AvgMinDataActivePower ";
			m_sresAvgMinDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMinDataActiveLevel.Key = " AvgMinDataActiveLevel ";
			m_sresAvgMinDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMinDataActiveIndex.Key = " AvgMinDataActiveIndex ";
			m_sresAvgMinDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMinDataActiveAxis.Key = " AvgMinDataActiveAxis ";
			m_sresAvgMinDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;

			// pk hold in pk hold mode
			m_sresPkHoldEvmRms_pilot.Key = " PkHoldEvmRms_pilot ";
			// The peak-hold keys use the prefix PkHold. The summary vectors further down use the
			// shorter Pk, as in PkScalar_pilot, so the two prefixes are not interchangeable. This
			// pilot set has the same fourteen names as the Avg pilot set.
			m_sresPkHoldEvmRms_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_pilot.Key = " PkHoldEvmPeak_pilot ";
			m_sresPkHoldEvmPeak_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_pilot.Key = " PkHoldMagError_pilot ";
			m_sresPkHoldMagError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_pilot.Key = " PkHoldPhaseError_pilot ";
			m_sresPkHoldPhaseError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_pilot.Key = " PkHoldIqOffset_pilot ";
			m_sresPkHoldIqOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_pilot.Key = " PkHoldFrequencyError_pilot ";
			m_sresPkHoldFrequencyError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_pilot.Key = " PkHoldRho_pilot ";
			m_sresPkHoldRho_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_pilot.Key = " PkHoldTimeOffset_pilot ";
			m_sresPkHoldTimeOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDE_pilot.Key = " PkHoldPkCDE_pilot ";
			m_sresPkHoldPkCDE_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeIndex_pilot.Key = " PkHoldPkCDECodeIndex_pilot ";
			m_sresPkHoldPkCDECodeIndex_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeLevel_pilot.Key = " PkHoldPkCDECodeLevel_pilot ";
			m_sresPkHoldPkCDECodeLevel_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeAxis_pilot.Key = " PkHoldPkCDECodeAxis_pilot ";
			m_sresPkHoldPkCDECodeAxis_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChTimingOffset_pilot.Key = " PkHoldMaxChTimingOffset_pilot ";
			m_sresPkHoldMaxChTimingOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChPhaseOffset_pilot.Key = " PkHoldMaxChPhaseOffset_pilot ";
			m_sresPkHoldMaxChPhaseOffset_pilot.SaveRecallType = SettingSaveRecallType.None;

			// The PkHold MAC set mirrors Avg MAC, with the prefix changed from Avg to PkHold.
			m_sresPkHoldEvmRms_MAC.Key = " PkHoldEvmRms_MAC ";
			m_sresPkHoldEvmRms_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_MAC.Key = " PkHoldEvmPeak_MAC ";
			m_sresPkHoldEvmPeak_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_MAC.Key = " PkHoldMagError_MAC ";
			m_sresPkHoldMagError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_MAC.Key = " PkHoldPhaseError_MAC ";
			m_sresPkHoldPhaseError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_MAC.Key = " PkHoldIqOffset_MAC ";
			m_sresPkHoldIqOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_MAC.Key = " PkHoldFrequencyError_MAC ";
			m_sresPkHoldFrequencyError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_MAC.Key = " PkHoldRho_MAC ";
			m_sresPkHoldRho_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_MAC.Key = " PkHoldTimeOffset_MAC ";
			m_sresPkHoldTimeOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDE_MAC.Key = " PkHoldPkCDE_MAC ";
			m_sresPkHoldPkCDE_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeIndex_MAC.Key = " PkHoldPkCDECodeIndex_MAC ";
			m_sresPkHoldPkCDECodeIndex_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeLevel_MAC.Key = " PkHoldPkCDECodeLevel_MAC ";
			m_sresPkHoldPkCDECodeLevel_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeAxis_MAC.Key = " PkHoldPkCDECodeAxis_MAC ";
			m_sresPkHoldPkCDECodeAxis_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChTimingOffset_MAC.Key = " PkHoldMaxChTimingOffset_MAC ";
			m_sresPkHoldMaxChTimingOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChPhaseOffset_MAC.Key = " PkHoldMaxChPhaseOffset_MAC ";
			m_sresPkHoldMaxChPhaseOffset_MAC.SaveRecallType = SettingSaveRecallType.None;

			// The PkHold data set, fourteen entries in the usual order.
			m_sresPkHoldEvmRms_data.Key = " PkHoldEvmRms_data ";
			m_sresPkHoldEvmRms_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_data.Key = " PkHoldEvmPeak_data ";
			m_sresPkHoldEvmPeak_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_data.Key = " PkHoldMagError_data ";
			m_sresPkHoldMagError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_data.Key = " PkHoldPhaseError_data ";
			m_sresPkHoldPhaseError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_data.Key = " PkHoldIqOffset_data ";
			m_sresPkHoldIqOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_data.Key = " PkHoldFrequencyError_data ";
			m_sresPkHoldFrequencyError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_data.Key = " PkHoldRho_data ";
			m_sresPkHoldRho_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_data.Key = " PkHoldTimeOffset_data ";
			m_sresPkHoldTimeOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDE_data.Key = " PkHoldPkCDE_data ";
			m_sresPkHoldPkCDE_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeIndex_data.Key = " PkHoldPkCDECodeIndex_data ";
			m_sresPkHoldPkCDECodeIndex_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeLevel_data.Key = " PkHoldPkCDECodeLevel_data ";
			m_sresPkHoldPkCDECodeLevel_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeAxis_data.Key = " PkHoldPkCDECodeAxis_data ";
			m_sresPkHoldPkCDECodeAxis_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChTimingOffset_data.Key = " PkHoldMaxChTimingOffset_data ";
			m_sresPkHoldMaxChTimingOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChPhaseOffset_data.Key = " PkHoldMaxChPhaseOffset_data ";
			m_sresPkHoldMaxChPhaseOffset_data.SaveRecallType = SettingSaveRecallType.None;

			// The PkHold preamble set, fourteen entries, mirroring Avg preamble.
			m_sresPkHoldEvmRms_preamble.Key = " PkHoldEvmRms_preamble ";
			m_sresPkHoldEvmRms_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_preamble.Key = " PkHoldEvmPeak_preamble ";
			m_sresPkHoldEvmPeak_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_preamble.Key = " PkHoldMagError_preamble ";
			m_sresPkHoldMagError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_preamble.Key = " PkHoldPhaseError_preamble ";
			m_sresPkHoldPhaseError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_preamble.Key = " PkHoldIqOffset_preamble ";
			m_sresPkHoldIqOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_preamble.Key = " PkHoldFrequencyError_preamble ";
			m_sresPkHoldFrequencyError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_preamble.Key = " PkHoldRho_preamble ";
			m_sresPkHoldRho_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_preamble.Key = " PkHoldTimeOffset_preamble ";
			m_sresPkHoldTimeOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDE_preamble.Key = " PkHoldPkCDE_preamble ";
			m_sresPkHoldPkCDE_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeIndex_preamble.Key = " PkHoldPkCDECodeIndex_preamble ";
			m_sresPkHoldPkCDECodeIndex_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeLevel_preamble.Key = " PkHoldPkCDECodeLevel_preamble ";
			m_sresPkHoldPkCDECodeLevel_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeAxis_preamble.Key = " PkHoldPkCDECodeAxis_preamble ";
			m_sresPkHoldPkCDECodeAxis_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChTimingOffset_preamble.Key = " PkHoldMaxChTimingOffset_preamble ";
			m_sresPkHoldMaxChTimingOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChPhaseOffset_preamble.Key = " PkHoldMaxChPhaseOffset_preamble ";
			m_sresPkHoldMaxChPhaseOffset_preamble.SaveRecallType = SettingSaveRecallType.None;

			// PkHold all1 keeps only the eight all1 entries, like Avg all1.
			m_sresPkHoldEvmRms_all1.Key = " PkHoldEvmRms_all1 ";
			m_sresPkHoldEvmRms_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_all1.Key = " PkHoldEvmPeak_all1 ";
			m_sresPkHoldEvmPeak_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_all1.Key = " PkHoldMagError_all1 ";
			m_sresPkHoldMagError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_all1.Key = " PkHoldPhaseError_all1 ";
			m_sresPkHoldPhaseError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_all1.Key = " PkHoldIqOffset_all1 ";
			m_sresPkHoldIqOffset_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_all1.Key = " PkHoldFrequencyError_all1 ";
			m_sresPkHoldFrequencyError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_all1.Key = " PkHoldRho_all1 ";
			m_sresPkHoldRho_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_all1.Key = " PkHoldTimeOffset_all1 ";
			m_sresPkHoldTimeOffset_all1.SaveRecallType = SettingSaveRecallType.None;

			// PkHold all2 mirrors PkHold all1.
			m_sresPkHoldEvmRms_all2.Key = " PkHoldEvmRms_all2 ";
			m_sresPkHoldEvmRms_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_all2.Key = " PkHoldEvmPeak_all2 ";
			m_sresPkHoldEvmPeak_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_all2.Key = " PkHoldMagError_all2 ";
			m_sresPkHoldMagError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_all2.Key = " PkHoldPhaseError_all2 ";
			m_sresPkHoldPhaseError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_all2.Key = " PkHoldIqOffset_all2 ";
			m_sresPkHoldIqOffset_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_all2.Key = " PkHoldFrequencyError_all2 ";
			m_sresPkHoldFrequencyError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_all2.Key = " PkHoldRho_all2 ";
			m_sresPkHoldRho_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_all2.Key = " PkHoldTimeOffset_all2 ";
			m_sresPkHoldTimeOffset_all2.SaveRecallType = SettingSaveRecallType.None;

			// The twelve peak-hold power entries, in the same three-by-four layout as the Avg
			// power group.
			m_sresPkHoldMaxMacInactivePower.Key = " PkHoldMaxMacInactivePower ";
			m_sresPkHoldMaxMacInactivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxMacInactiveLevel.Key = " PkHoldMaxMacInactiveLevel ";
			m_sresPkHoldMaxMacInactiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxMacInactiveIndex.Key = " PkHoldMaxMacInactiveIndex ";
			m_sresPkHoldMaxMacInactiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxMacInactiveAxis.Key = " PkHoldMaxMacInactiveAxis ";
			m_sresPkHoldMaxMacInactiveAxis.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxDataActivePower.Key = " PkHoldMaxDataActivePower ";
			m_sresPkHoldMaxDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxDataActiveLevel.Key = " PkHoldMaxDataActiveLevel ";
			m_sresPkHoldMaxDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxDataActiveIndex.Key = " PkHoldMaxDataActiveIndex ";
			m_sresPkHoldMaxDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxDataActiveAxis.Key = " PkHoldMaxDataActiveAxis ";
			m_sresPkHoldMaxDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMinDataActivePower.Key = " PkHoldMinDataActivePower ";
			m_sresPkHoldMinDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMinDataActiveLevel.Key = " PkHoldMinDataActiveLevel ";
			m_sresPkHoldMinDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMinDataActiveIndex.Key = " PkHoldMinDataActiveIndex ";
			m_sresPkHoldMinDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMinDataActiveAxis.Key = " PkHoldMinDataActiveAxis ";
			m_sresPkHoldMinDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;

			// result per slot

			m_sresSlotEvmRms_pilot.Key = " SlotEvmRms_pilot ";
			// The per-slot pilot set adds NumActiveCh. Unlike the MAC and data sets, it has no
			// MaxChTimingOffset or MaxChPhaseOffset.
			m_sresSlotEvmRms_pilot.SaveRecallType = SettingSaveRecallType.None;
			// The per-slot pilot set has thirteen entries: the seven modulation figures, then
			// NumActiveCh, TimeOffset and the four PkCDE parts. NumActiveCh sits between Rho and
			// TimeOffset, unlike the per-slot preamble set, which puts its count at the end.
			m_sresSlotEvmPeak_pilot.Key = " SlotEvmPeak_pilot ";
			m_sresSlotEvmPeak_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_pilot.Key = " SlotMagError_pilot ";
			m_sresSlotMagError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_pilot.Key = " SlotPhaseError_pilot ";
			m_sresSlotPhaseError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_pilot.Key = " SlotIqOffset_pilot ";
			m_sresSlotIqOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_pilot.Key = " SlotFrequencyError_pilot ";
			m_sresSlotFrequencyError_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_pilot.Key = " SlotRho_pilot ";
			m_sresSlotRho_pilot.SaveRecallType = SettingSaveRecallType.None;
			// NumActiveCh is spelled with a Ch abbreviation here. The unprefixed scalars spell out
			// ActiveChannels and the _disp key spells out ActiveChannelNum, so none of these share
			// a stem.
			m_sresSlotNumActiveCh_pilot.Key = " SlotNumActiveCh_pilot ";
			m_sresSlotNumActiveCh_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_pilot.Key = " SlotTimeOffset_pilot ";
			m_sresSlotTimeOffset_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDE_pilot.Key = " SlotPkCDE_pilot ";
			m_sresSlotPkCDE_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeIndex_pilot.Key = " SlotPkCDECodeIndex_pilot ";
			m_sresSlotPkCDECodeIndex_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeLevel_pilot.Key = " SlotPkCDECodeLevel_pilot ";
			m_sresSlotPkCDECodeLevel_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeAxis_pilot.Key = " SlotPkCDECodeAxis_pilot ";
			m_sresSlotPkCDECodeAxis_pilot.SaveRecallType = SettingSaveRecallType.None;

			// The per-slot MAC set has fifteen entries: the thirteen of the pilot layout plus
			// MaxChTimingOffset and MaxChPhaseOffset at the end.
			m_sresSlotEvmRms_MAC.Key = " SlotEvmRms_MAC ";
			m_sresSlotEvmRms_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_MAC.Key = " SlotEvmPeak_MAC ";
			m_sresSlotEvmPeak_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_MAC.Key = " SlotMagError_MAC ";
			m_sresSlotMagError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_MAC.Key = " SlotPhaseError_MAC ";
			m_sresSlotPhaseError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_MAC.Key = " SlotIqOffset_MAC ";
			m_sresSlotIqOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_MAC.Key = " SlotFrequencyError_MAC ";
			m_sresSlotFrequencyError_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_MAC.Key = " SlotRho_MAC ";
			m_sresSlotRho_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotNumActiveCh_MAC.Key = " SlotNumActiveCh_MAC ";
			m_sresSlotNumActiveCh_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_MAC.Key = " SlotTimeOffset_MAC ";
			m_sresSlotTimeOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDE_MAC.Key = " SlotPkCDE_MAC ";
			m_sresSlotPkCDE_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeIndex_MAC.Key = " SlotPkCDECodeIndex_MAC ";
			m_sresSlotPkCDECodeIndex_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeLevel_MAC.Key = " SlotPkCDECodeLevel_MAC ";
			m_sresSlotPkCDECodeLevel_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeAxis_MAC.Key = " SlotPkCDECodeAxis_MAC ";
			m_sresSlotPkCDECodeAxis_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChTimingOffset_MAC.Key = " SlotMaxChTimingOffset_MAC ";
			m_sresSlotMaxChTimingOffset_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChPhaseOffset_MAC.Key = " SlotMaxChPhaseOffset_MAC ";
			m_sresSlotMaxChPhaseOffset_MAC.SaveRecallType = SettingSaveRecallType.None;

			// The per-slot data set has the fifteen MAC-style entries and adds SlotModScheme_data
			// after them, making sixteen.
			m_sresSlotEvmRms_data.Key = " SlotEvmRms_data ";
			m_sresSlotEvmRms_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_data.Key = " SlotEvmPeak_data ";
			m_sresSlotEvmPeak_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_data.Key = " SlotMagError_data ";
			m_sresSlotMagError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_data.Key = " SlotPhaseError_data ";
			m_sresSlotPhaseError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_data.Key = " SlotIqOffset_data ";
			m_sresSlotIqOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_data.Key = " SlotFrequencyError_data ";
			m_sresSlotFrequencyError_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_data.Key = " SlotRho_data ";
			m_sresSlotRho_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotNumActiveCh_data.Key = " SlotNumActiveCh_data ";
			m_sresSlotNumActiveCh_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_data.Key = " SlotTimeOffset_data ";
			m_sresSlotTimeOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDE_data.Key = " SlotPkCDE_data ";
			m_sresSlotPkCDE_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeIndex_data.Key = " SlotPkCDECodeIndex_data ";
			m_sresSlotPkCDECodeIndex_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeLevel_data.Key = " SlotPkCDECodeLevel_data ";
			m_sresSlotPkCDECodeLevel_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeAxis_data.Key = " SlotPkCDECodeAxis_data ";
			m_sresSlotPkCDECodeAxis_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChTimingOffset_data.Key = " SlotMaxChTimingOffset_data ";
			m_sresSlotMaxChTimingOffset_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChPhaseOffset_data.Key = " SlotMaxChPhaseOffset_data ";
			m_sresSlotMaxChPhaseOffset_data.SaveRecallType = SettingSaveRecallType.None;
			// Modulation scheme is kept per slot only for the data set.
			m_sresSlotModScheme_data.Key = " SlotModScheme_data ";
			m_sresSlotModScheme_data.SaveRecallType = SettingSaveRecallType.None;

			// The per-slot preamble set has no NumActiveCh after Rho and no MaxCh entries. Its
			// first twelve keys run from the seven modulation figures through TimeOffset and the
			// four PkCDE parts, and three preamble-specific entries follow.
			m_sresSlotEvmRms_preamble.Key = " SlotEvmRms_preamble ";
			m_sresSlotEvmRms_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_preamble.Key = " SlotEvmPeak_preamble ";
			m_sresSlotEvmPeak_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_preamble.Key = " SlotMagError_preamble ";
			m_sresSlotMagError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_preamble.Key = " SlotPhaseError_preamble ";
			m_sresSlotPhaseError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_preamble.Key = " SlotIqOffset_preamble ";
			m_sresSlotIqOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_preamble.Key = " SlotFrequencyError_preamble ";
			m_sresSlotFrequencyError_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_preamble.Key = " SlotRho_preamble ";
			m_sresSlotRho_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_preamble.Key = " SlotTimeOffset_preamble ";
			m_sresSlotTimeOffset_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDE_preamble.Key = " SlotPkCDE_preamble ";
			m_sresSlotPkCDE_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeIndex_preamble.Key = " SlotPkCDECodeIndex_preamble ";
			m_sresSlotPkCDECodeIndex_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeLevel_preamble.Key = " SlotPkCDECodeLevel_preamble ";
			m_sresSlotPkCDECodeLevel_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeAxis_preamble.Key = " SlotPkCDECodeAxis_preamble ";
			m_sresSlotPkCDECodeAxis_preamble.SaveRecallType = SettingSaveRecallType.None;
			// The per-slot preamble set adds its own length and index and the active-channel
			// count. These are separate from the PreambleLength and PreambleMacIndex results
			// above.
			m_sresSlotPreambleLength.Key = " SlotPreambleLength ";
			// The key has no type suffix, because the name already says Preamble.
			m_sresSlotPreambleLength.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPreambleIndex.Key = " SlotPreambleIndex ";
			m_sresSlotPreambleIndex.SaveRecallType = SettingSaveRecallType.None;
			// This is the only per-slot NumActiveCh placed after the set's other entries, not
			// between Rho and TimeOffset.
			m_sresSlotNumActiveCh_preamble.Key = " SlotNumActiveCh_preamble ";
			m_sresSlotNumActiveCh_preamble.SaveRecallType = SettingSaveRecallType.None;

			// The per-slot all1 set keeps the eight entries of the other all1 sets, with no
			// NumActiveCh.
			m_sresSlotEvmRms_all1.Key = " SlotEvmRms_all1 ";
			m_sresSlotEvmRms_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_all1.Key = " SlotEvmPeak_all1 ";
			m_sresSlotEvmPeak_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_all1.Key = " SlotMagError_all1 ";
			m_sresSlotMagError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_all1.Key = " SlotPhaseError_all1 ";
			m_sresSlotPhaseError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_all1.Key = " SlotIqOffset_all1 ";
			m_sresSlotIqOffset_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_all1.Key = " SlotFrequencyError_all1 ";
			m_sresSlotFrequencyError_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_all1.Key = " SlotRho_all1 ";
			m_sresSlotRho_all1.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_all1.Key = " SlotTimeOffset_all1 ";
			m_sresSlotTimeOffset_all1.SaveRecallType = SettingSaveRecallType.None;

			// The per-slot all2 set mirrors the per-slot all1 set.
			m_sresSlotEvmRms_all2.Key = " SlotEvmRms_all2 ";
			m_sresSlotEvmRms_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_all2.Key = " SlotEvmPeak_all2 ";
			m_sresSlotEvmPeak_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_all2.Key = " SlotMagError_all2 ";
			m_sresSlotMagError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_all2.Key = " SlotPhaseError_all2 ";
			m_sresSlotPhaseError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_all2.Key = " SlotIqOffset_all2 ";
			m_sresSlotIqOffset_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_all2.Key = " SlotFrequencyError_all2 ";
			m_sresSlotFrequencyError_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_all2.Key = " SlotRho_all2 ";
			m_sresSlotRho_all2.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_all2.Key = " SlotTimeOffset_all2 ";
			m_sresSlotTimeOffset_all2.SaveRecallType = SettingSaveRecallType.None;

			// The twelve per-slot power entries, in the same three-by-four layout as the Avg and
			// PkHold power groups.
			m_sresSlotMaxMacInactivePower.Key = " SlotMaxMacInactivePower ";
			m_sresSlotMaxMacInactivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxMacInactiveLevel.Key = " SlotMaxMacInactiveLevel ";
			m_sresSlotMaxMacInactiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxMacInactiveIndex.Key = " SlotMaxMacInactiveIndex ";
			m_sresSlotMaxMacInactiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxMacInactiveAxis.Key = " SlotMaxMacInactiveAxis ";
			m_sresSlotMaxMacInactiveAxis.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxDataActivePower.Key = " SlotMaxDataActivePower ";
			m_sresSlotMaxDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxDataActiveLevel.Key = " SlotMaxDataActiveLevel ";
			m_sresSlotMaxDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxDataActiveIndex.Key = " SlotMaxDataActiveIndex ";
			m_sresSlotMaxDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxDataActiveAxis.Key = " SlotMaxDataActiveAxis ";
			m_sresSlotMaxDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMinDataActivePower.Key = " SlotMinDataActivePower ";
			m_sresSlotMinDataActivePower.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMinDataActiveLevel.Key = " SlotMinDataActiveLevel ";
			m_sresSlotMinDataActiveLevel.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMinDataActiveIndex.Key = " SlotMinDataActiveIndex ";
			m_sresSlotMinDataActiveIndex.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMinDataActiveAxis.Key = " SlotMinDataActiveAxis ";
			m_sresSlotMinDataActiveAxis.SaveRecallType = SettingSaveRecallType.None;

			// The Latest results have their own keys, apart from the Slot and Burst results of the
			// same quantities.
			m_sresLatestNumActiveCh_pilot.Key = " LatestNumActiveCh_pilot ";
			// Per-type active-channel counts for the latest result, one for each of the four
			// channel types. There is no all1 or all2 count.
			m_sresLatestNumActiveCh_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_sresLatestNumActiveCh_MAC.Key = " LatestNumActiveCh_MAC ";
			m_sresLatestNumActiveCh_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_sresLatestNumActiveCh_data.Key = " LatestNumActiveCh_data ";
			m_sresLatestNumActiveCh_data.SaveRecallType = SettingSaveRecallType.None;
			m_sresLatestNumActiveCh_preamble.Key = " LatestNumActiveCh_preamble ";
			m_sresLatestNumActiveCh_preamble.SaveRecallType = SettingSaveRecallType.None;
			// The key abbreviates to PreambleLen, while the unprefixed and per-slot keys spell out
			// PreambleLength. A lookup must use the abbreviated form for this entry.
			m_sresLatestPreambleLen.Key = " LatestPreambleLen ";
			m_sresLatestPreambleLen.SaveRecallType = SettingSaveRecallType.None;
			m_sresLatestPreambleMacIndex.Key = " LatestPreambleMacIndex ";
			m_sresLatestPreambleMacIndex.SaveRecallType = SettingSaveRecallType.None;

			// per selected slot results

			m_sresAvgEvmRms_disp.Key = " AvgEvmRms_disp ";
			// The _disp scalars hold the values for the slot chosen for display. They are kept
			// apart from the per-type Avg, PkHold and Slot results, which stay unchanged.
			m_sresAvgEvmRms_disp.SaveRecallType = SettingSaveRecallType.None;
			// The Avg _disp set repeats the fourteen names of the Avg pilot set with the _disp
			// suffix. There is one such set for the displayed slot, not one per channel type.
			m_sresAvgEvmPeak_disp.Key = " AvgEvmPeak_disp ";
			m_sresAvgEvmPeak_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMagError_disp.Key = " AvgMagError_disp ";
			m_sresAvgMagError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPhaseError_disp.Key = " AvgPhaseError_disp ";
			m_sresAvgPhaseError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgIqOffset_disp.Key = " AvgIqOffset_disp ";
			m_sresAvgIqOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgFrequencyError_disp.Key = " AvgFrequencyError_disp ";
			m_sresAvgFrequencyError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgRho_disp.Key = " AvgRho_disp ";
			m_sresAvgRho_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgTimeOffset_disp.Key = " AvgTimeOffset_disp ";
			m_sresAvgTimeOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDE_disp.Key = " AvgPkCDE_disp ";
			m_sresAvgPkCDE_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeIndex_disp.Key = " AvgPkCDECodeIndex_disp ";
			m_sresAvgPkCDECodeIndex_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeLevel_disp.Key = " AvgPkCDECodeLevel_disp ";
			m_sresAvgPkCDECodeLevel_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgPkCDECodeAxis_disp.Key = " AvgPkCDECodeAxis_disp ";
			m_sresAvgPkCDECodeAxis_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChTimingOffset_disp.Key = " AvgMaxChTimingOffset_disp ";
			m_sresAvgMaxChTimingOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresAvgMaxChPhaseOffset_disp.Key = " AvgMaxChPhaseOffset_disp ";
			m_sresAvgMaxChPhaseOffset_disp.SaveRecallType = SettingSaveRecallType.None;

			// The PkHold _disp set, fourteen entries in the same order as Avg _disp.
			m_sresPkHoldEvmRms_disp.Key = " PkHoldEvmRms_disp ";
			m_sresPkHoldEvmRms_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldEvmPeak_disp.Key = " PkHoldEvmPeak_disp ";
			m_sresPkHoldEvmPeak_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMagError_disp.Key = " PkHoldMagError_disp ";
			m_sresPkHoldMagError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPhaseError_disp.Key = " PkHoldPhaseError_disp ";
			m_sresPkHoldPhaseError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldIqOffset_disp.Key = " PkHoldIqOffset_disp ";
			m_sresPkHoldIqOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldFrequencyError_disp.Key = " PkHoldFrequencyError_disp ";
			m_sresPkHoldFrequencyError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldRho_disp.Key = " PkHoldRho_disp ";
			m_sresPkHoldRho_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldTimeOffset_disp.Key = " PkHoldTimeOffset_disp ";
			m_sresPkHoldTimeOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDE_disp.Key = " PkHoldPkCDE_disp ";
			m_sresPkHoldPkCDE_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeIndex_disp.Key = " PkHoldPkCDECodeIndex_disp ";
			m_sresPkHoldPkCDECodeIndex_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeLevel_disp.Key = " PkHoldPkCDECodeLevel_disp ";
			m_sresPkHoldPkCDECodeLevel_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldPkCDECodeAxis_disp.Key = " PkHoldPkCDECodeAxis_disp ";
			m_sresPkHoldPkCDECodeAxis_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChTimingOffset_disp.Key = " PkHoldMaxChTimingOffset_disp ";
			m_sresPkHoldMaxChTimingOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresPkHoldMaxChPhaseOffset_disp.Key = " PkHoldMaxChPhaseOffset_disp ";
			m_sresPkHoldMaxChPhaseOffset_disp.SaveRecallType = SettingSaveRecallType.None;

			// The Slot _disp set also has fourteen entries. Unlike the per-type per-slot sets it
			// has no NumActiveCh, and like the MAC and data sets it ends with the two MaxCh
			// entries.
			m_sresSlotEvmRms_disp.Key = " SlotEvmRms_disp ";
			m_sresSlotEvmRms_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotEvmPeak_disp.Key = " SlotEvmPeak_disp ";
			m_sresSlotEvmPeak_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMagError_disp.Key = " SlotMagError_disp ";
			m_sresSlotMagError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPhaseError_disp.Key = " SlotPhaseError_disp ";
			m_sresSlotPhaseError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotIqOffset_disp.Key = " SlotIqOffset_disp ";
			m_sresSlotIqOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotFrequencyError_disp.Key = " SlotFrequencyError_disp ";
			m_sresSlotFrequencyError_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotRho_disp.Key = " SlotRho_disp ";
			m_sresSlotRho_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTimeOffset_disp.Key = " SlotTimeOffset_disp ";
			m_sresSlotTimeOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDE_disp.Key = " SlotPkCDE_disp ";
			m_sresSlotPkCDE_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeIndex_disp.Key = " SlotPkCDECodeIndex_disp ";
			m_sresSlotPkCDECodeIndex_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeLevel_disp.Key = " SlotPkCDECodeLevel_disp ";
			m_sresSlotPkCDECodeLevel_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotPkCDECodeAxis_disp.Key = " SlotPkCDECodeAxis_disp ";
			m_sresSlotPkCDECodeAxis_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChTimingOffset_disp.Key = " SlotMaxChTimingOffset_disp ";
			m_sresSlotMaxChTimingOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotMaxChPhaseOffset_disp.Key = " SlotMaxChPhaseOffset_disp ";
			m_sresSlotMaxChPhaseOffset_disp.SaveRecallType = SettingSaveRecallType.None;
			// These three keys, like ActCh_disp and the pass/fail key further down, have no
			// surrounding spaces. A lookup that adds padding to these names will not find them.
			m_sresSlotActiveState.Key = "SlotActiveState";
			m_sresSlotActiveState.SaveRecallType = SettingSaveRecallType.None;
			// The key spells out SlotActiveChannelNum_disp, while the field name abbreviates it to
			// ActChNum. A search for the field name will not find the key.
			m_sresSlotActChNum_disp.Key = "SlotActiveChannelNum_disp";
			m_sresSlotActChNum_disp.SaveRecallType = SettingSaveRecallType.None;
			m_sresSlotTotalPower.Key = "SlotTotalPower";
			m_sresSlotTotalPower.SaveRecallType = SettingSaveRecallType.None;

			// VSA Vector results
			m_vresIqTrace.Key = " IqTrace ";
			// The m_vres fields are trace and vector results. They are excluded from save/recall
			// in the same way as the scalar results.
			m_vresIqTrace.SaveRecallType = SettingSaveRecallType.None;
			// The vector key ScalarResults is distinct from the AvgScalar, PkScalar and SlotScalar
			// keys below, which are split by channel type.
			m_vresScalarResults.Key = " ScalarResults ";
			m_vresScalarResults.SaveRecallType = SettingSaveRecallType.None;
			// The Burst traces come in four: EVM, magnitude error, phase error and DecPnts. The
			// keys end in TraceBurst, while the scalar Burst keys above end in just Burst.
			m_vresEvmTraceBurst.Key = " EvmTraceBurst ";
			m_vresEvmTraceBurst.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErrTraceBurst.Key = " MagErrTraceBurst ";
			m_vresMagErrTraceBurst.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErrTraceBurst.Key = " PhaseErrTraceBurst ";
			m_vresPhaseErrTraceBurst.SaveRecallType = SettingSaveRecallType.None;
			m_vresDecPntsTraceBurst.Key = " DecPntsTraceBurst ";
			m_vresDecPntsTraceBurst.SaveRecallType = SettingSaveRecallType.None;

			// Each all1 and all2 vector set has four traces: Evm, MagErr, PhaseErr and MeasIQ. The
			// pilot, MAC, data and preamble sets further down add SlotCDP and ActCh, making six.
			m_vresEvm_all1.Key = " Evm_all1 ";
			m_vresEvm_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_all1.Key = " MagErr_all1 ";
			m_vresMagErr_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_all1.Key = " PhaseErr_all1 ";
			m_vresPhaseErr_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_all1.Key = " MeasIQ_all1 ";
			m_vresMeasIQ_all1.SaveRecallType = SettingSaveRecallType.None;

			m_vresEvm_all2.Key = " Evm_all2 ";
			m_vresEvm_all2.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_all2.Key = " MagErr_all2 ";
			m_vresMagErr_all2.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_all2.Key = " PhaseErr_all2 ";
			m_vresPhaseErr_all2.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_all2.Key = " MeasIQ_all2 ";
			m_vresMeasIQ_all2.SaveRecallType = SettingSaveRecallType.None;

			// DescrambledIqTrace is separate from DescrambledIqTraceForCaptureLength and from the
			// per-type MeasDscrmblIQ vectors further down. Each has its own key.
			m_vresDescrambledIqTrace.Key = " DescrambledIqTrace ";
			m_vresDescrambledIqTrace.SaveRecallType = SettingSaveRecallType.None;
			// PassFailTrace and the display copy m_vresPassFailTrace_disp are separate entries.
			// The display key ends in ForDisplay, not _disp.
			m_vresPassFailTrace.Key = " PassFailTrace ";
			m_vresPassFailTrace.SaveRecallType = SettingSaveRecallType.None;

			// The pilot vector set: four traces shared with all1 and all2, plus SlotCDP and ActCh.
			m_vresEvm_pilot.Key = " Evm_pilot ";
			m_vresEvm_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_pilot.Key = " MagErr_pilot ";
			m_vresMagErr_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_pilot.Key = " PhaseErr_pilot ";
			m_vresPhaseErr_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_pilot.Key = " MeasIQ_pilot ";
			m_vresMeasIQ_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_pilot.Key = " SlotCDP_pilot ";
			m_vresSlotCDP_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresActCh_pilot.Key = " ActCh_pilot ";
			m_vresActCh_pilot.SaveRecallType = SettingSaveRecallType.None;

			// The MAC vector set, the same six entries with the upper-case _MAC suffix.
			m_vresEvm_MAC.Key = " Evm_MAC ";
			m_vresEvm_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_MAC.Key = " MagErr_MAC ";
			m_vresMagErr_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_MAC.Key = " PhaseErr_MAC ";
			m_vresPhaseErr_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_MAC.Key = " MeasIQ_MAC ";
			m_vresMeasIQ_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_MAC.Key = " SlotCDP_MAC ";
			m_vresSlotCDP_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresActCh_MAC.Key = " ActCh_MAC ";
			m_vresActCh_MAC.SaveRecallType = SettingSaveRecallType.None;

			// The data vector set, six entries.
			m_vresEvm_data.Key = " Evm_data ";
			m_vresEvm_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_data.Key = " MagErr_data ";
			m_vresMagErr_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_data.Key = " PhaseErr_data ";
			m_vresPhaseErr_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_data.Key = " MeasIQ_data ";
			m_vresMeasIQ_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_data.Key = " SlotCDP_data ";
			m_vresSlotCDP_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresActCh_data.Key = " ActCh_data ";
			m_vresActCh_data.SaveRecallType = SettingSaveRecallType.None;

			// The preamble vector set, six entries, completing the four channel types.
			m_vresEvm_preamble.Key = " Evm_preamble ";
			m_vresEvm_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_preamble.Key = " MagErr_preamble ";
			m_vresMagErr_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_preamble.Key = " PhaseErr_preamble ";
			m_vresPhaseErr_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasIQ_preamble.Key = " MeasIQ_preamble ";
			m_vresMeasIQ_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_preamble.Key = " SlotCDP_preamble ";
			m_vresSlotCDP_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresActCh_preamble.Key = " ActCh_preamble ";
			m_vresActCh_preamble.SaveRecallType = SettingSaveRecallType.None;

			//result summary data

			m_vresAvgScalarSummary.Key = " AvgScalarSummary ";
			// Summary vectors come in three families, Avg, Pk and Slot. Each family has one entry
			// per type: pilot, MAC, data, preamble, all1 and all2.
			m_vresAvgScalarSummary.SaveRecallType = SettingSaveRecallType.None;
			// Only two summary keys exist, AvgScalarSummary and PkScalarSummary. The Slot family
			// is keyed per type only, through the SlotScalar entries below.
			m_vresPkScalarSummary.Key = " PkScalarSummary ";
			m_vresPkScalarSummary.SaveRecallType = SettingSaveRecallType.None;

			// One Avg scalar vector for each of the six types, all keyed AvgScalar plus the
			// lower-case suffix, except _MAC.
			m_vresAvgScalar_pilot.Key = " AvgScalar_pilot ";
			m_vresAvgScalar_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresAvgScalar_MAC.Key = " AvgScalar_MAC ";
			m_vresAvgScalar_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresAvgScalar_data.Key = " AvgScalar_data ";
			m_vresAvgScalar_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresAvgScalar_preamble.Key = " AvgScalar_preamble ";
			m_vresAvgScalar_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresAvgScalar_all1.Key = " AvgScalar_all1 ";
			m_vresAvgScalar_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresAvgScalar_all2.Key = " AvgScalar_all2 ";
			m_vresAvgScalar_all2.SaveRecallType = SettingSaveRecallType.None;

			// The Pk vectors use the prefix Pk, not the PkHold prefix of the scalar peak-hold
			// results above.
			m_vresPkScalar_pilot.Key = " PkScalar_pilot ";
			m_vresPkScalar_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresPkScalar_MAC.Key = " PkScalar_MAC ";
			m_vresPkScalar_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresPkScalar_data.Key = " PkScalar_data ";
			m_vresPkScalar_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresPkScalar_preamble.Key = " PkScalar_preamble ";
			m_vresPkScalar_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresPkScalar_all1.Key = " PkScalar_all1 ";
			m_vresPkScalar_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresPkScalar_all2.Key = " PkScalar_all2 ";
			m_vresPkScalar_all2.SaveRecallType = SettingSaveRecallType.None;

			// Six per-slot scalar vectors, one for each type, in the same type order as the Avg
			// and Pk vectors.
			m_vresSlotScalar_pilot.Key = " SlotScalar_pilot ";
			m_vresSlotScalar_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotScalar_MAC.Key = " SlotScalar_MAC ";
			m_vresSlotScalar_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotScalar_data.Key = " SlotScalar_data ";
			m_vresSlotScalar_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotScalar_preamble.Key = " SlotScalar_preamble ";
			m_vresSlotScalar_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotScalar_all1.Key = " SlotScalar_all1 ";
			m_vresSlotScalar_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotScalar_all2.Key = " SlotScalar_all2 ";
			m_vresSlotScalar_all2.SaveRecallType = SettingSaveRecallType.None;

			// results for display
			m_vresEvm_disp.Key = " Evm_disp ";
			// The display vectors mirror the four per-type traces under the _disp suffix.
			m_vresEvm_disp.SaveRecallType = SettingSaveRecallType.None;
			m_vresMagErr_disp.Key = " MagErr_disp ";
			m_vresMagErr_disp.SaveRecallType = SettingSaveRecallType.None;
			m_vresPhaseErr_disp.Key = " PhaseErr_disp ";
			m_vresPhaseErr_disp.SaveRecallType = SettingSaveRecallType.None;
			// This key writes MeasIq with a lower-case q. The per-type keys write MeasIQ, so the
			// two cannot be formed from one shared stem.
			m_vresMeasIq_disp.Key = " MeasIq_disp ";
			m_vresMeasIq_disp.SaveRecallType = SettingSaveRecallType.None;
			// IqDispTrace puts Disp inside the name instead of using the _disp suffix.
			m_vresIqDispTrace.Key = " IqDispTrace ";
			m_vresIqDispTrace.SaveRecallType = SettingSaveRecallType.None;
			// This key is a free-text phrase and does not follow the field name. A search for the
			// field name will not find the key.
			m_vresIqCompensatedVector.Key = " QPSK EVM IQ Compensated Vector ";
			m_vresIqCompensatedVector.SaveRecallType = SettingSaveRecallType.None;


			m_IPolarVector.Key = " IPolarVector ";
			m_IPolarVector.SaveRecallType = SettingSaveRecallType.None;
			m_QPolarVector.Key = " QPolarVector ";
			m_QPolarVector.SaveRecallType = SettingSaveRecallType.None;

			// This key is a phrase with spaces between its words inside the outer padding, so it
			// cannot be rebuilt from the field name.
			m_IFullPolarVector.Key = " I Full Polar Vector ";
			m_IFullPolarVector.SaveRecallType = SettingSaveRecallType.None;
			m_QFullPolarVector.Key = " Q Polar Vector ";
			m_QFullPolarVector.SaveRecallType = SettingSaveRecallType.None;
			// The capture-length variant has its own key, apart from the plain DescrambledIqTrace
			// key.
			m_vresDescrambledIqTraceForCaptureLength.Key = " DescrambledIqTraceForCaptureLength ";
			m_vresDescrambledIqTraceForCaptureLength.SaveRecallType = SettingSaveRecallType.None;
			// ScrambledIqTrace is the counterpart of the descrambled traces and has its own key.
			m_vresScrambledIqTrace.Key = " ScrambledIqTrace ";
			m_vresScrambledIqTrace.SaveRecallType = SettingSaveRecallType.None;
			// IqWaveformTrace keeps Iq in its key, while the all1 and all2 waveform keys further
			// down do not.
			m_vresIqWaveformTrace.Key = " IqWaveformTrace ";
			m_vresIqWaveformTrace.SaveRecallType = SettingSaveRecallType.None;
			// The chip power trace has a single key with no type suffix.
			m_vresChipPowerTrace.Key = " ChipPowerTrace ";
			m_vresChipPowerTrace.SaveRecallType = SettingSaveRecallType.None;
			// The singular ActiveChannel key belongs to this vector result. The plural
			// ActiveChannels key belongs to the unprefixed scalar near the top.
			m_vresActiveChannel.Key = " ActiveChannel ";
			m_vresActiveChannel.SaveRecallType = SettingSaveRecallType.None;

			// These code-domain display vectors (active flag, bar width, code colour and code
			// rate) belong together. Only the _disp set has a code-rate entry; the per-type sets
			// further down have only the active flag, bar width and code colour.
			m_vresSlotCDP_disp.Key = " SlotCDP_disp ";
			m_vresSlotCDP_disp.SaveRecallType = SettingSaveRecallType.None;
			// The active-flag vector for the displayed slot. Its per-type counterparts follow the
			// SlotCdpActive stem with the type suffix.
			m_vresSlotCdpActive_disp.Key = " SlotCdpActive_disp ";
			m_vresSlotCdpActive_disp.SaveRecallType = SettingSaveRecallType.None;
			// The bar-width vector, one of the three parts also kept for each channel type.
			m_vresSlotCdpBarWidth_disp.Key = " SlotCdpBarWidth_disp ";
			m_vresSlotCdpBarWidth_disp.SaveRecallType = SettingSaveRecallType.None;
			// The code-colour vector. The key writes Color in the form used by the field name.
			m_vresSlotCdpCodeColor_disp.Key = " SlotCdpCodeColor_disp ";
			m_vresSlotCdpCodeColor_disp.SaveRecallType = SettingSaveRecallType.None;
			// The code-rate vector exists only under _disp. No SlotCdpCodeRate key is set for any
			// single channel type.
			m_vresSlotCdpCodeRate_disp.Key = " SlotCdpCodeRate_disp ";
			m_vresSlotCdpCodeRate_disp.SaveRecallType = SettingSaveRecallType.None;

			// The per-type ActCh keys above keep the padding, so this display key is the one entry
			// of its group written without it.
			m_vresActCh_disp.Key = "ActCh_disp";
			m_vresActCh_disp.SaveRecallType = SettingSaveRecallType.None;

			// Code-domain error vectors per slot exist for the four channel types and the display
			// slot, with no all1 or all2 entry.
			m_vresSlotCDE_pilot.Key = " SlotCDE_pilot ";
			m_vresSlotCDE_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_MAC.Key = " SlotCDE_MAC ";
			m_vresSlotCDE_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_data.Key = " SlotCDE_data ";
			m_vresSlotCDE_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_preamble.Key = " SlotCDE_preamble ";
			m_vresSlotCDE_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_disp.Key = " SlotCDE_disp ";
			m_vresSlotCDE_disp.SaveRecallType = SettingSaveRecallType.None;

			m_vresChipVsTimeI.Key = " ChipVsTimeI ";
			m_vresChipVsTimeI.SaveRecallType = SettingSaveRecallType.None;
			m_vresChipVsTimeQ.Key = " ChipVsTimeQ ";
			m_vresChipVsTimeQ.SaveRecallType = SettingSaveRecallType.None;

			// The key drops the Iq of the field name and reads Waveform_all1. A search for
			// IqWaveform will not find it.
			m_vresIqWaveform_all1.Key = " Waveform_all1 ";
			m_vresIqWaveform_all1.SaveRecallType = SettingSaveRecallType.None;
			// Waveform_all2 follows the same shortened form as Waveform_all1.
			m_vresIqWaveform_all2.Key = " Waveform_all2 ";
			m_vresIqWaveform_all2.SaveRecallType = SettingSaveRecallType.None;

			// Descrambled measured IQ vectors exist for all six types. The key abbreviates
			// descrambled to Dscrmbl, unlike the DescrambledIqTrace key above.
			m_vresMeasDscrmblIQ_pilot.Key = " MeasDscrmblIQ_pilot ";
			m_vresMeasDscrmblIQ_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasDscrmblIQ_MAC.Key = " MeasDscrmblIQ_MAC ";
			m_vresMeasDscrmblIQ_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasDscrmblIQ_data.Key = " MeasDscrmblIQ_data ";
			m_vresMeasDscrmblIQ_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasDscrmblIQ_preamble.Key = " MeasDscrmblIQ_preamble ";
			m_vresMeasDscrmblIQ_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasDscrmblIQ_all1.Key = " MeasDscrmblIQ_all1 ";
			m_vresMeasDscrmblIQ_all1.SaveRecallType = SettingSaveRecallType.None;
			m_vresMeasDscrmblIQ_all2.Key = " MeasDscrmblIQ_all2 ";
			m_vresMeasDscrmblIQ_all2.SaveRecallType = SettingSaveRecallType.None;

			// The pilot code-domain display parts: the active flag, bar width and code colour.
			// They share stems with the _disp set but have no code-rate entry.
			m_vresSlotCdpActive_pilot.Key = " SlotCdpActive_pilot ";
			m_vresSlotCdpActive_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpBarWidth_pilot.Key = " SlotCdpBarWidth_pilot ";
			m_vresSlotCdpBarWidth_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpCodeColor_pilot.Key = " SlotCdpCodeColor_pilot ";
			m_vresSlotCdpCodeColor_pilot.SaveRecallType = SettingSaveRecallType.None;

			// The MAC display parts, the same three stems with the upper-case suffix.
			m_vresSlotCdpActive_MAC.Key = " SlotCdpActive_MAC ";
			m_vresSlotCdpActive_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpBarWidth_MAC.Key = " SlotCdpBarWidth_MAC ";
			m_vresSlotCdpBarWidth_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpCodeColor_MAC.Key = " SlotCdpCodeColor_MAC ";
			m_vresSlotCdpCodeColor_MAC.SaveRecallType = SettingSaveRecallType.None;

			// The data display parts.
			m_vresSlotCdpActive_data.Key = " SlotCdpActive_data ";
			m_vresSlotCdpActive_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpBarWidth_data.Key = " SlotCdpBarWidth_data ";
			m_vresSlotCdpBarWidth_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpCodeColor_data.Key = " SlotCdpCodeColor_data ";
			m_vresSlotCdpCodeColor_data.SaveRecallType = SettingSaveRecallType.None;

			// The preamble display parts complete the four channel types.
			m_vresSlotCdpActive_preamble.Key = " SlotCdpActive_preamble ";
			m_vresSlotCdpActive_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpBarWidth_preamble.Key = " SlotCdpBarWidth_preamble ";
			m_vresSlotCdpBarWidth_preamble.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCdpCodeColor_preamble.Key = " SlotCdpCodeColor_preamble ";
			m_vresSlotCdpCodeColor_preamble.SaveRecallType = SettingSaveRecallType.None;

			// The active-channel lists exist for the CDP and CDE results, for pilot, MAC, data and
			// preamble only. There are no all1 or all2 lists.
			m_vresSlotCDP_ActChList_pilot.Key = " SlotCDP_ActChList_pilot ";
			// The CDP list keys put ActChList after the stem and before the type suffix.
			m_vresSlotCDP_ActChList_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_ActChList_MAC.Key = " SlotCDP_ActChList_MAC ";
			m_vresSlotCDP_ActChList_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_ActChList_data.Key = " SlotCDP_ActChList_data ";
			m_vresSlotCDP_ActChList_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDP_ActChList_preamble.Key = " SlotCDP_ActChList_preamble ";
			m_vresSlotCDP_ActChList_preamble.SaveRecallType = SettingSaveRecallType.None;

			// The CDE lists follow the same layout as the CDP lists, one per channel type.
			m_vresSlotCDE_ActChList_pilot.Key = " SlotCDE_ActChList_pilot ";
			m_vresSlotCDE_ActChList_pilot.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_ActChList_MAC.Key = " SlotCDE_ActChList_MAC ";
			m_vresSlotCDE_ActChList_MAC.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_ActChList_data.Key = " SlotCDE_ActChList_data ";
			m_vresSlotCDE_ActChList_data.SaveRecallType = SettingSaveRecallType.None;
			m_vresSlotCDE_ActChList_preamble.Key = " SlotCDE_ActChList_preamble ";
			m_vresSlotCDE_ActChList_preamble.SaveRecallType = SettingSaveRecallType.None;

			// This key spells out ForDisplay, although the field name ends in _disp.
			m_vresPassFailTrace_disp.Key = " PassFailTraceForDisplay ";
			// Like every other entry, the display pass/fail trace is excluded from save/recall, so
			// a recalled state leaves it to be refilled by the next result.
			m_vresPassFailTrace_disp.SaveRecallType = SettingSaveRecallType.None;

			// scalar results
			m_PassFail.Key = "EVDO EVM Pass/Fail Result";
			// The pass/fail key is a plain phrase with spaces and a slash, and has no padding. It
			// is also excluded from save/recall, so a recalled state never brings back an earlier
			// verdict.
			m_PassFail.SaveRecallType = SettingSaveRecallType.None;
			// The flag starts as false, so until a result sets it, the measurement reads as failed
			// and not as passed.
			m_PassFail.Value = false;
		}
	}
}
