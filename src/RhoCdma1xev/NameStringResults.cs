/*
 * Holds the fixed text names for the results of one measurement. These include single-value
 * results, averaged, peak-hold and per-slot summaries split into pilot, MAC, data, preamble, all1
 * and all2 groups, display copies of those, and trace names. Nothing here runs: the class has only
 * const string fields, which C# treats as static, so callers read them as NameStringResults.Rho
 * without an instance. Const values are copied into each calling assembly when it is compiled, so
 * changing a value here needs every dependent assembly rebuilt, or old and new text will be in use
 * at once. Most values wrap the field name in one leading and one trailing space; a few are
 * unpadded and some hold text unlike their field name.
 */
#region "Using directives"
using System.ComponentModel;

#endregion


namespace BriroDor.Measurements.RhoCdma1xev
{
	/// <summary>
	/// The attribute comes from System.ComponentModel, the only namespace this file imports, and
	/// sets an empty designer category on the class; it adds no members and does not touch the
	/// constant values. The class is public and not static, so it can be instantiated, but an
	/// instance holds nothing because every member is a const.
	/// </summary>
	[DesignerCategoryAttribute("")]
	public class NameStringResults
	{
		//Type Data Results
		public const string MeasReadFetchResults			= "MeasReadFetchResults"		;
		//Measurement Trace Data 
		/// <Code>
		/// MeasReadFetchResults
		/// " EvmRms "
		/// " EvmPeak "
		/// " MagError "
		/// " PhaseError "
		/// " IqOffset "
		/// " FrequencyError "
		/// " Rho "
		/// " ActiveChannels "
		/// " TimeOffset "
		/// </Code>
		public const string EvmRms							= " EvmRms "					;
		/// <summary>
		/// The nine single-value names from EvmRms through TimeOffset keep one space on each side
		/// of the word. Any text compared against them must carry that padding exactly, since " Rho
		/// " and "Rho" are different strings. The group name MeasReadFetchResults above is
		/// unpadded, so the two kinds of value cannot be told apart or built from one another by
		/// trimming alone.
		/// </summary>
		public const string EvmPeak							= " EvmPeak "					;
		public const string MagError						= " MagError "					;
		public const string PhaseError						= " PhaseError "				;
		public const string IqOffset						= " IqOffset "					;
		public const string FrequencyError					= " FrequencyError "			;
		public const string Rho								= " Rho "						;
		public const string ActiveChannels					= " ActiveChannels "			;
		public const string TimeOffset						= " TimeOffset "				;
		
		/// <summary>
		/// The All1 and All2 names here append the suffix directly, with a capital A and no
		/// underscore. The averaged, peak-hold and slot families further down use a lower-case
		/// "_all1" and "_all2" suffix, so a name of one form cannot be made from the other by
		/// changing only the prefix. This set has seven names, EvmRms through Rho, with no
		/// TimeOffset.
		/// </summary>
		public const string EvmRmsAll1						= " EvmRmsAll1 "				;
		public const string EvmPeakAll1						= " EvmPeakAll1 "				;
		public const string MagErrorAll1					= " MagErrorAll1 "				;
		public const string PhaseErrorAll1					= " PhaseErrorAll1 "			;
		public const string IqOffsetAll1					= " IqOffsetAll1 "				;
		public const string FrequencyErrorAll1				= " FrequencyErrorAll1 "		;
		public const string RhoAll1							= " RhoAll1 "					;

		public const string EvmRmsAll2						= " EvmRmsAll2 "				;
		public const string EvmPeakAll2						= " EvmPeakAll2 "				;
		public const string MagErrorAll2					= " MagErrorAll2 "				;
		public const string PhaseErrorAll2					= " PhaseErrorAll2 "			;
		public const string IqOffsetAll2					= " IqOffsetAll2 "				;
		public const string FrequencyErrorAll2				= " FrequencyErrorAll2 "		;
		public const string RhoAll2							= " RhoAll2 "					;

		/// <summary>
		/// These plain channel-count, preamble and power names sit together with FirstSlotNum. The
		/// Burst block that follows repeats five of them, the three channel counts and the two
		/// preamble values, but has no Burst form of the power names or of FirstSlotNum.
		/// </summary>
		public const string ActiveChannelsPilot				= " ActiveChannelsPilot "		;
		public const string ActiveChannelsMac				= " ActiveChannelsMac "			;
		public const string ActiveChannelsData				= " ActiveChannelsData "		;
		public const string PreambleLength					= " PreambleLength "			;
		public const string PreambleMacIndex				= " PreambleMacIndex "			;
		public const string MaxMacInactivePower				= " MaxMacInactivePower "		;
		public const string MaxDataActivePower				= " MaxDataActivePower "		;
		public const string MinDataActivePower				= " MinDataActivePower "		;
		public const string FirstSlotNum				    = " FirstSlotNum "		;

		public const string ActiveChannelsPilotBurst		= " ActiveChannelsPilotBurst "	;
		public const string ActiveChannelsMacBurst			= " ActiveChannelsMacBurst "	;
		public const string ActiveChannelsDataBurst			= " ActiveChannelsDataBurst "	;
		public const string PreambleLengthBurst				= " PreambleLengthBurst "		;
		public const string PreambleMacIndexBurst			= " PreambleMacIndexBurst "		;

		/// <summary>
		/// PeakCde and PeakActiveCde each come with a CodeLevel and a CodeIndex name, forming two
		/// triples with matching suffixes. The later Avg, PkHold and Slot families spell the stem
		/// PkCDE in capitals and add a fourth name, CodeAxis, that these two triples do not have.
		/// </summary>
		public const string PeakCde							= " PeakCde "					;
		public const string PeakCdeCodeLevel				= " PeakCdeCodeLevel "			;
		public const string PeakCdeCodeIndex				= " PeakCdeCodeIndex "			;

		public const string PeakActiveCde					= " PeakActiveCde "				;
		public const string PeakActiveCdeCodeLevel			= " PeakActiveCdeCodeLevel "	;
		public const string PeakActiveCdeCodeIndex			= " PeakActiveCdeCodeIndex "	;

		/// <summary>
		/// Each of the three extremes, MaxMacInactive, MaxDataActive and MinDataActive, has Level,
		/// Index and Axis names here, while its Power name is in the earlier block. The Avg, PkHold
		/// and Slot families later keep all four, Power, Level, Index and Axis, together in one
		/// block of twelve per family.
		/// </summary>
		public const string MaxMacInactiveLevel				= " MaxMacInactiveLevel "		;
		public const string MaxMacInactiveIndex				= " MaxMacInactiveIndex "		;
		public const string MaxMacInactiveAxis				= " MaxMacInactiveAxis "		;
		public const string MaxDataActiveLevel				= " MaxDataActiveLevel "		;
		public const string MaxDataActiveIndex				= " MaxDataActiveIndex "		;
		public const string MaxDataActiveAxis				= " MaxDataActiveAxis "			;
		public const string MinDataActiveLevel				= " MinDataActiveLevel "		;
		public const string MinDataActiveIndex				= " MinDataActiveIndex "		;
		public const string MinDataActiveAxis				= " MinDataActiveAxis "			;		

		/// <summary>
		/// MeanPower has no averaged, peak-hold or slot copy anywhere in this class; SlotTotalPower
		/// further down is a separate name, not a slot form of this one.
		/// </summary>
		public const string MeanPower						= " MeanPower "					;
		// Average Summary
		public const string AvgEvmRms_pilot					= " AvgEvmRms_pilot "				;
		/// <summary>
		/// Each averaged channel family, pilot, MAC, data and preamble, has the same fourteen stems
		/// in the same order, from EvmRms through MaxChPhaseOffset, differing only in the suffix.
		/// For example, AvgRho_pilot and AvgRho_preamble share the stem "AvgRho" and differ only
		/// after the underscore.
		/// </summary>
		public const string AvgEvmPeak_pilot				= " AvgEvmPeak_pilot "			;
		public const string AvgMagError_pilot				= " AvgMagError_pilot "			;
		public const string AvgPhaseError_pilot				= " AvgPhaseError_pilot "		;
		public const string AvgIqOffset_pilot				= " AvgIqOffset_pilot "			;
		public const string AvgFrequencyError_pilot			= " AvgFrequencyError_pilot "	;
		public const string AvgRho_pilot					= " AvgRho_pilot "				;
		public const string AvgTimeOffset_pilot				= " AvgTimeOffset_pilot "		;
		public const string AvgPkCDE_pilot					= " AvgPkCDE_pilot "			;
		public const string AvgPkCDECodeIndex_pilot			= " AvgPkCDECodeIndex_pilot "	;
		public const string AvgPkCDECodeLevel_pilot			= " AvgPkCDECodeLevel_pilot "	;
		public const string AvgPkCDECodeAxis_pilot			= " AvgPkCDECodeAxis_pilot "	;
		public const string AvgMaxChTimingOffset_pilot		= " AvgMaxChTimingOffset_pilot ";
		public const string AvgMaxChPhaseOffset_pilot		= " AvgMaxChPhaseOffset_pilot " ;

		/// <summary>
		/// The MAC families spell the suffix in capitals, "_MAC", while the other family suffixes
		/// are lower case: _pilot, _data, _preamble, _all1 and _all2. Under a case-sensitive
		/// comparison " AvgEvmRms_mac " would not match the value defined here.
		/// </summary>
		public const string AvgEvmRms_MAC					= " AvgEvmRms_MAC "				;
		public const string AvgEvmPeak_MAC					= " AvgEvmPeak_MAC "			;
		public const string AvgMagError_MAC					= " AvgMagError_MAC "			;
		public const string AvgPhaseError_MAC				= " AvgPhaseError_MAC "			;
		public const string AvgIqOffset_MAC					= " AvgIqOffset_MAC "			;
		public const string AvgFrequencyError_MAC			= " AvgFrequencyError_MAC "		;
		public const string AvgRho_MAC						= " AvgRho_MAC "				;
		public const string AvgTimeOffset_MAC				= " AvgTimeOffset_MAC "			;
		public const string AvgPkCDE_MAC					= " AvgPkCDE_MAC "				;
		public const string AvgPkCDECodeIndex_MAC			= " AvgPkCDECodeIndex_MAC "		;
		public const string AvgPkCDECodeLevel_MAC			= " AvgPkCDECodeLevel_MAC "		;
		public const string AvgPkCDECodeAxis_MAC			= " AvgPkCDECodeAxis_MAC "		;
		public const string AvgMaxChTimingOffset_MAC		= " AvgMaxChTimingOffset_MAC "	;
		public const string AvgMaxChPhaseOffset_MAC			= " AvgMaxChPhaseOffset_MAC "	;

		public const string AvgEvmRms_data					= " AvgEvmRms_data "			;
		public const string AvgEvmPeak_data					= " AvgEvmPeak_data "			;
		public const string AvgMagError_data				= " AvgMagError_data "			;
		public const string AvgPhaseError_data				= " AvgPhaseError_data "		;
		public const string AvgIqOffset_data				= " AvgIqOffset_data "			;
		public const string AvgFrequencyError_data			= " AvgFrequencyError_data "	;
		public const string AvgRho_data						= " AvgRho_data "				;
		public const string AvgTimeOffset_data				= " AvgTimeOffset_data "		;
		public const string AvgPkCDE_data					= " AvgPkCDE_data "				;
		public const string AvgPkCDECodeIndex_data			= " AvgPkCDECodeIndex_data "	;
		public const string AvgPkCDECodeLevel_data			= " AvgPkCDECodeLevel_data "	;
		public const string AvgPkCDECodeAxis_data			= " AvgPkCDECodeAxis_data "		;
		public const string AvgMaxChTimingOffset_data		= " AvgMaxChTimingOffset_data " ;
		public const string AvgMaxChPhaseOffset_data		= " AvgMaxChPhaseOffset_data "	;

		public const string AvgEvmRms_preamble				= " AvgEvmRms_preamble "		;
		public const string AvgEvmPeak_preamble				= " AvgEvmPeak_preamble "		;
		public const string AvgMagError_preamble			= " AvgMagError_preamble "		;
		public const string AvgPhaseError_preamble			= " AvgPhaseError_preamble "	;
		public const string AvgIqOffset_preamble			= " AvgIqOffset_preamble "		;
		public const string AvgFrequencyError_preamble		= " AvgFrequencyError_preamble ";
		public const string AvgRho_preamble					= " AvgRho_preamble "			;
		public const string AvgTimeOffset_preamble			= " AvgTimeOffset_preamble "	;
		public const string AvgPkCDE_preamble				= " AvgPkCDE_preamble "			;
		public const string AvgPkCDECodeIndex_preamble		= " AvgPkCDECodeIndex_preamble ";
		public const string AvgPkCDECodeLevel_preamble		= " AvgPkCDECodeLevel_preamble ";
		public const string AvgPkCDECodeAxis_preamble		= " AvgPkCDECodeAxis_preamble " ;	
		public const string AvgMaxChTimingOffset_preamble	= " AvgMaxChTimingOffset_preamble ";
		public const string AvgMaxChPhaseOffset_preamble	= " AvgMaxChPhaseOffset_preamble ";
		
		/// <summary>
		/// The averaged all1 and all2 families hold only the first eight stems, ending at
		/// TimeOffset, with no peak code or max-channel names. That is one more than the seven All1
		/// and All2 single-value names near the top, which have no TimeOffset.
		/// </summary>
		public const string AvgEvmRms_all1					= " AvgEvmRms_all1 "			;
		public const string AvgEvmPeak_all1					= " AvgEvmPeak_all1 "			;
		public const string AvgMagError_all1				= " AvgMagError_all1 "			;
		public const string AvgPhaseError_all1				= " AvgPhaseError_all1 "		;
		public const string AvgIqOffset_all1				= " AvgIqOffset_all1 "			;
		public const string AvgFrequencyError_all1			= " AvgFrequencyError_all1 "	;
		public const string AvgRho_all1						= " AvgRho_all1 "				;
		public const string AvgTimeOffset_all1				= " AvgTimeOffset_all1 "		;

		public const string AvgEvmRms_all2					= " AvgEvmRms_all2 "			;
		public const string AvgEvmPeak_all2					= " AvgEvmPeak_all2 "			;
		public const string AvgMagError_all2				= " AvgMagError_all2 "			;
		public const string AvgPhaseError_all2				= " AvgPhaseError_all2 "		;
		public const string AvgIqOffset_all2				= " AvgIqOffset_all2 "			;
		public const string AvgFrequencyError_all2			= " AvgFrequencyError_all2 "	;
		public const string AvgRho_all2						= " AvgRho_all2 "				;
		public const string AvgTimeOffset_all2				= " AvgTimeOffset_all2 "		;

		/// <summary>
		/// These twelve names give the averaged form of the three extremes, each with Power, Level,
		/// Index and Axis. They carry no channel suffix; the channel is part of the stem itself,
		/// Mac or Data.
		/// </summary>
		public const string AvgMaxMacInactivePower			= " AvgMaxMacInactivePower "	;
		public const string AvgMaxMacInactiveLevel			= " AvgMaxMacInactiveLevel "	;
		public const string AvgMaxMacInactiveIndex			= " AvgMaxMacInactiveIndex "	;
		public const string AvgMaxMacInactiveAxis			= " AvgMaxMacInactiveAxis "		;
		public const string AvgMaxDataActivePower			= " AvgMaxDataActivePower "		;
		public const string AvgMaxDataActiveLevel			= " AvgMaxDataActiveLevel "		;
		public const string AvgMaxDataActiveIndex			= " AvgMaxDataActiveIndex "		;
		public const string AvgMaxDataActiveAxis			= " AvgMaxDataActiveAxis "		;
		public const string AvgMinDataActivePower			= " AvgMinDataActivePower "		;
		public const string AvgMinDataActiveLevel			= " AvgMinDataActiveLevel "		;
		public const string AvgMinDataActiveIndex			= " AvgMinDataActiveIndex "		;
		public const string AvgMinDataActiveAxis			= " AvgMinDataActiveAxis "		;

		// Peak Hold
		public const string PkHoldEvmRms_pilot				= " PkHoldEvmRms_pilot "		;
		/// <summary>
		/// The peak-hold families mirror the averaged ones name for name: four channel families of
		/// fourteen, all1 and all2 of eight, then the twelve extremes. Only the prefix changes,
		/// PkHold in place of Avg, so each averaged name has exactly one peak-hold name with the
		/// same remainder. For example, AvgMaxChTimingOffset_data pairs with
		/// PkHoldMaxChTimingOffset_data.
		/// </summary>
		public const string PkHoldEvmPeak_pilot				= " PkHoldEvmPeak_pilot "		;
		public const string PkHoldMagError_pilot			= " PkHoldMagError_pilot "		;
		public const string PkHoldPhaseError_pilot			= " PkHoldPhaseError_pilot "	;
		public const string PkHoldIqOffset_pilot			= " PkHoldIqOffset_pilot "		;
		public const string PkHoldFrequencyError_pilot		= " PkHoldFrequencyError_pilot ";
		public const string PkHoldRho_pilot					= " PkHoldRho_pilot "			;
		public const string PkHoldTimeOffset_pilot			= " PkHoldTimeOffset_pilot "	;
		public const string PkHoldPkCDE_pilot				= " PkHoldPkCDE_pilot "			;
		public const string PkHoldPkCDECodeIndex_pilot		= " PkHoldPkCDECodeIndex_pilot ";
		public const string PkHoldPkCDECodeLevel_pilot		= " PkHoldPkCDECodeLevel_pilot ";
		public const string PkHoldPkCDECodeAxis_pilot		= " PkHoldPkCDECodeAxis_pilot " ;
		public const string PkHoldMaxChTimingOffset_pilot	= " PkHoldMaxChTimingOffset_pilot ";
		public const string PkHoldMaxChPhaseOffset_pilot	= " PkHoldMaxChPhaseOffset_pilot ";
		
		public const string PkHoldEvmRms_MAC				= " PkHoldEvmRms_MAC "			;
		public const string PkHoldEvmPeak_MAC				= " PkHoldEvmPeak_MAC "			;
		public const string PkHoldMagError_MAC				= " PkHoldMagError_MAC "		;
		public const string PkHoldPhaseError_MAC			= " PkHoldPhaseError_MAC "		;
		public const string PkHoldIqOffset_MAC				= " PkHoldIqOffset_MAC "		;
		public const string PkHoldFrequencyError_MAC		= " PkHoldFrequencyError_MAC "	;
		public const string PkHoldRho_MAC					= " PkHoldRho_MAC "				;
		public const string PkHoldTimeOffset_MAC			= " PkHoldTimeOffset_MAC "		;
		public const string PkHoldPkCDE_MAC					= " PkHoldPkCDE_MAC "			;
		public const string PkHoldPkCDECodeIndex_MAC		= " PkHoldPkCDECodeIndex_MAC "	;
		public const string PkHoldPkCDECodeLevel_MAC		= " PkHoldPkCDECodeLevel_MAC "	;
		public const string PkHoldPkCDECodeAxis_MAC			= " PkHoldPkCDECodeAxis_MAC "	;
		public const string PkHoldMaxChTimingOffset_MAC		= " PkHoldMaxChTimingOffset_MAC ";
		public const string PkHoldMaxChPhaseOffset_MAC		= " PkHoldMaxChPhaseOffset_MAC ";

		public const string PkHoldEvmRms_data				= " PkHoldEvmRms_data "			;
		public const string PkHoldEvmPeak_data				= " PkHoldEvmPeak_data "		;
		public const string PkHoldMagError_data				= " PkHoldMagError_data "		;
		public const string PkHoldPhaseError_data			= " PkHoldPhaseError_data "		;
		public const string PkHoldIqOffset_data				= " PkHoldIqOffset_data "		;
		public const string PkHoldFrequencyError_data		= " PkHoldFrequencyError_data "	;
		public const string PkHoldRho_data					= " PkHoldRho_data "			;
		public const string PkHoldTimeOffset_data			= " PkHoldTimeOffset_data "		;
		public const string PkHoldPkCDE_data				= " PkHoldPkCDE_data "			;
		public const string PkHoldPkCDECodeIndex_data		= " PkHoldPkCDECodeIndex_data " ;
		public const string PkHoldPkCDECodeLevel_data		= " PkHoldPkCDECodeLevel_data " ;
		public const string PkHoldPkCDECodeAxis_data		= " PkHoldPkCDECodeAxis_data "	;
		public const string PkHoldMaxChTimingOffset_data	= " PkHoldMaxChTimingOffset_data ";
		public const string PkHoldMaxChPhaseOffset_data		= " PkHoldMaxChPhaseOffset_data ";

		public const string PkHoldEvmRms_preamble			= " PkHoldEvmRms_preamble "		;
		public const string PkHoldEvmPeak_preamble			= " PkHoldEvmPeak_preamble "	;
		public const string PkHoldMagError_preamble			= " PkHoldMagError_preamble "	;
		public const string PkHoldPhaseError_preamble		= " PkHoldPhaseError_preamble " ;
		public const string PkHoldIqOffset_preamble			= " PkHoldIqOffset_preamble "	;
		public const string PkHoldFrequencyError_preamble	= " PkHoldFrequencyError_preamble ";
		public const string PkHoldRho_preamble				= " PkHoldRho_preamble "		;
		public const string PkHoldTimeOffset_preamble		= " PkHoldTimeOffset_preamble " ;
		public const string PkHoldPkCDE_preamble			= " PkHoldPkCDE_preamble "		;
		public const string PkHoldPkCDECodeIndex_preamble	= " PkHoldPkCDECodeIndex_preamble ";
		public const string PkHoldPkCDECodeLevel_preamble	= " PkHoldPkCDECodeLevel_preamble ";
		public const string PkHoldPkCDECodeAxis_preamble	= " PkHoldPkCDECodeAxis_preamble "  ;
		public const string PkHoldMaxChTimingOffset_preamble	= " PkHoldMaxChTimingOffset_preamble ";
		public const string PkHoldMaxChPhaseOffset_preamble		= " PkHoldMaxChPhaseOffset_preamble ";

		public const string PkHoldEvmRms_all1				= " PkHoldEvmRms_all1 "			;
		public const string PkHoldEvmPeak_all1				= " PkHoldEvmPeak_all1 "		;
		public const string PkHoldMagError_all1				= " PkHoldMagError_all1 "		;
		public const string PkHoldPhaseError_all1			= " PkHoldPhaseError_all1 "		;
		public const string PkHoldIqOffset_all1				= " PkHoldIqOffset_all1 "		;
		public const string PkHoldFrequencyError_all1		= " PkHoldFrequencyError_all1 "	;
		public const string PkHoldRho_all1					= " PkHoldRho_all1 "			;
		public const string PkHoldTimeOffset_all1			= " PkHoldTimeOffset_all1 "		;

		public const string PkHoldEvmRms_all2				= " PkHoldEvmRms_all2 "			;
		public const string PkHoldEvmPeak_all2				= " PkHoldEvmPeak_all2 "		;
		public const string PkHoldMagError_all2				= " PkHoldMagError_all2 "		;
		public const string PkHoldPhaseError_all2			= " PkHoldPhaseError_all2 "		;
		public const string PkHoldIqOffset_all2				= " PkHoldIqOffset_all2 "		;
		public const string PkHoldFrequencyError_all2		= " PkHoldFrequencyError_all2 "	;
		public const string PkHoldRho_all2					= " PkHoldRho_all2 "			;
		public const string PkHoldTimeOffset_all2			= " PkHoldTimeOffset_all2 "		;

		public const string PkHoldMaxMacInactivePower		= " PkHoldMaxMacInactivePower "	;
		public const string PkHoldMaxMacInactiveLevel		= " PkHoldMaxMacInactiveLevel " ;
		public const string PkHoldMaxMacInactiveIndex		= " PkHoldMaxMacInactiveIndex " ;
		public const string PkHoldMaxMacInactiveAxis		= " PkHoldMaxMacInactiveAxis "	;
		public const string PkHoldMaxDataActivePower		= " PkHoldMaxDataActivePower "	;
		public const string PkHoldMaxDataActiveLevel		= " PkHoldMaxDataActiveLevel "	;
		public const string PkHoldMaxDataActiveIndex		= " PkHoldMaxDataActiveIndex "	;
		public const string PkHoldMaxDataActiveAxis			= " PkHoldMaxDataActiveAxis "	;
		public const string PkHoldMinDataActivePower		= " PkHoldMinDataActivePower "	;
		public const string PkHoldMinDataActiveLevel		= " PkHoldMinDataActiveLevel "	;
		public const string PkHoldMinDataActiveIndex		= " PkHoldMinDataActiveIndex "	;
		public const string PkHoldMinDataActiveAxis			= " PkHoldMinDataActiveAxis "	;

		// Slot Results
		public const string SlotEvmRms_pilot				= " SlotEvmRms_pilot "			;
		/// <summary>
		/// The slot families are not uniform like the averaged ones. Pilot has thirteen names,
		/// adding NumActiveCh but lacking MaxChTimingOffset and MaxChPhaseOffset. MAC has fifteen,
		/// with NumActiveCh and both max-channel names, and data has sixteen, the MAC set plus
		/// ModScheme. Preamble has fifteen, with no max-channel names but with PreambleLength and
		/// PreambleIndex, so one shared list of stems will not match every slot family.
		/// </summary>
		public const string SlotEvmPeak_pilot				= " SlotEvmPeak_pilot "			;
		public const string SlotMagError_pilot				= " SlotMagError_pilot "		;
		public const string SlotPhaseError_pilot			= " SlotPhaseError_pilot "		;
		public const string SlotIqOffset_pilot				= " SlotIqOffset_pilot "		;
		public const string SlotFrequencyError_pilot		= " SlotFrequencyError_pilot "	;
		public const string SlotRho_pilot					= " SlotRho_pilot "				;
		public const string SlotNumActiveCh_pilot			= " SlotNumActiveCh_pilot "		;
		public const string SlotTimeOffset_pilot			= " SlotTimeOffset_pilot "		;
		public const string SlotPkCDE_pilot					= " SlotPkCDE_pilot "			;
		public const string SlotPkCDECodeIndex_pilot		= " SlotPkCDECodeIndex_pilot "	;
		public const string SlotPkCDECodeLevel_pilot		= " SlotPkCDECodeLevel_pilot "	;
		public const string SlotPkCDECodeAxis_pilot			= " SlotPkCDECodeAxis_pilot "	;

		/// <summary>
		/// The MAC slot family places NumActiveCh after Rho and adds the two max-channel names at
		/// the end, so its order matches the averaged list only up to Rho.
		/// </summary>
		public const string SlotEvmRms_MAC					= " SlotEvmRms_MAC "			;
		public const string SlotEvmPeak_MAC					= " SlotEvmPeak_MAC "			;
		public const string SlotMagError_MAC				= " SlotMagError_MAC "			;
		public const string SlotPhaseError_MAC				= " SlotPhaseError_MAC "		;
		public const string SlotIqOffset_MAC				= " SlotIqOffset_MAC "			;
		public const string SlotFrequencyError_MAC			= " SlotFrequencyError_MAC "	;
		public const string SlotRho_MAC						= " SlotRho_MAC "				;
		public const string SlotNumActiveCh_MAC				= " SlotNumActiveCh_MAC "		;
		public const string SlotTimeOffset_MAC				= " SlotTimeOffset_MAC "		;
		public const string SlotPkCDE_MAC					= " SlotPkCDE_MAC "				;
		public const string SlotPkCDECodeIndex_MAC			= " SlotPkCDECodeIndex_MAC "	;
		public const string SlotPkCDECodeLevel_MAC			= " SlotPkCDECodeLevel_MAC "	;
		public const string SlotPkCDECodeAxis_MAC			= " SlotPkCDECodeAxis_MAC "		;
		public const string SlotMaxChTimingOffset_MAC		= " SlotMaxChTimingOffset_MAC " ;
		public const string SlotMaxChPhaseOffset_MAC		= " SlotMaxChPhaseOffset_MAC "	;

		public const string SlotEvmRms_data					= " SlotEvmRms_data "			;
		public const string SlotEvmPeak_data				= " SlotEvmPeak_data "			;
		public const string SlotMagError_data				= " SlotMagError_data "			;
		public const string SlotPhaseError_data				= " SlotPhaseError_data "		;
		public const string SlotIqOffset_data				= " SlotIqOffset_data "			;
		public const string SlotFrequencyError_data			= " SlotFrequencyError_data "	;
		public const string SlotRho_data					= " SlotRho_data "				;
		public const string SlotNumActiveCh_data			= " SlotNumActiveCh_data "		;
		public const string SlotTimeOffset_data				= " SlotTimeOffset_data "		;
		public const string SlotPkCDE_data					= " SlotPkCDE_data "			;
		public const string SlotPkCDECodeIndex_data			= " SlotPkCDECodeIndex_data "	;
		public const string SlotPkCDECodeLevel_data			= " SlotPkCDECodeLevel_data "	;
		public const string SlotPkCDECodeAxis_data			= " SlotPkCDECodeAxis_data "	;
		public const string SlotMaxChTimingOffset_data		= " SlotMaxChTimingOffset_data "	;
		public const string SlotMaxChPhaseOffset_data		= " SlotMaxChPhaseOffset_data "	;
		/// <summary>
		/// ModScheme appears only in the data slot family; no other family and no Avg, PkHold or
		/// display prefix has a name with it.
		/// </summary>
		public const string SlotModScheme_data				= " SlotModScheme_data "	;

		public const string SlotEvmRms_preamble				= " SlotEvmRms_preamble "		;
		public const string SlotEvmPeak_preamble			= " SlotEvmPeak_preamble "		;
		public const string SlotMagError_preamble			= " SlotMagError_preamble "		;
		public const string SlotPhaseError_preamble			= " SlotPhaseError_preamble "	;
		public const string SlotIqOffset_preamble			= " SlotIqOffset_preamble "		;
		public const string SlotFrequencyError_preamble		= " SlotFrequencyError_preamble "	;
		public const string SlotRho_preamble				= " SlotRho_preamble "			;
		public const string SlotTimeOffset_preamble			= " SlotTimeOffset_preamble "	;
		public const string SlotPkCDE_preamble				= " SlotPkCDE_preamble "		;
		public const string SlotPkCDECodeIndex_preamble		= " SlotPkCDECodeIndex_preamble "	;
		public const string SlotPkCDECodeLevel_preamble		= " SlotPkCDECodeLevel_preamble "	;
		public const string SlotPkCDECodeAxis_preamble		= " SlotPkCDECodeAxis_preamble "	;
		/// <summary>
		/// SlotPreambleLength and SlotPreambleIndex drop the "_preamble" suffix and put Preamble in
		/// the stem instead. The index name has no Mac in it, unlike PreambleMacIndex above and
		/// LatestPreambleMacIndex below.
		/// </summary>
		public const string SlotPreambleLength				= " SlotPreambleLength "		;
		public const string SlotPreambleIndex				= " SlotPreambleIndex "			;
		public const string SlotNumActiveCh_preamble		= " SlotNumActiveCh_preamble "			;


		/// <summary>
		/// The slot all1 and all2 families use the same eight stems as the averaged all1 and all2
		/// families. Unlike the slot channel families, they add no NumActiveCh name.
		/// </summary>
		public const string SlotEvmRms_all1					= " SlotEvmRms_all1 "			;
		public const string SlotEvmPeak_all1				= " SlotEvmPeak_all1 "			;
		public const string SlotMagError_all1				= " SlotMagError_all1 "			;
		public const string SlotPhaseError_all1				= " SlotPhaseError_all1 "		;
		public const string SlotIqOffset_all1				= " SlotIqOffset_all1 "			;
		public const string SlotFrequencyError_all1			= " SlotFrequencyError_all1 "	;
		public const string SlotRho_all1					= " SlotRho_all1 "				;
		public const string SlotTimeOffset_all1				= " SlotTimeOffset_all1 "		;

		public const string SlotEvmRms_all2					= " SlotEvmRms_all2 "			;
		public const string SlotEvmPeak_all2				= " SlotEvmPeak_all2 "			;
		public const string SlotMagError_all2				= " SlotMagError_all2 "			;
		public const string SlotPhaseError_all2				= " SlotPhaseError_all2 "		;
		public const string SlotIqOffset_all2				= " SlotIqOffset_all2 "			;
		public const string SlotFrequencyError_all2			= " SlotFrequencyError_all2 "	;
		public const string SlotRho_all2					= " SlotRho_all2 "				;
		public const string SlotTimeOffset_all2				= " SlotTimeOffset_all2 "		;

		/// <summary>
		/// The twelve slot extremes match the averaged and peak-hold extremes stem for stem, with
		/// Slot as the prefix.
		/// </summary>
		public const string SlotMaxMacInactivePower			= " SlotMaxMacInactivePower "	;
		public const string SlotMaxMacInactiveLevel			= " SlotMaxMacInactiveLevel "	;
		public const string SlotMaxMacInactiveIndex			= " SlotMaxMacInactiveIndex "	;
		public const string SlotMaxMacInactiveAxis			= " SlotMaxMacInactiveAxis "	;
		public const string SlotMaxDataActivePower			= " SlotMaxDataActivePower "	;
		public const string SlotMaxDataActiveLevel			= " SlotMaxDataActiveLevel "	;
		public const string SlotMaxDataActiveIndex			= " SlotMaxDataActiveIndex "	;
		public const string SlotMaxDataActiveAxis			= " SlotMaxDataActiveAxis "		;
		public const string SlotMinDataActivePower			= " SlotMinDataActivePower "	;
		public const string SlotMinDataActiveLevel			= " SlotMinDataActiveLevel "	;
		public const string SlotMinDataActiveIndex			= " SlotMinDataActiveIndex "	;
		public const string SlotMinDataActiveAxis			= " SlotMinDataActiveAxis "		;

		/// <summary>
		/// The Latest names hold the channel count for each of the four channel families plus the
		/// preamble length and MAC index. The length is shortened to LatestPreambleLen, while the
		/// slot form spells it SlotPreambleLength and the plain form PreambleLength.
		/// </summary>
		public const string LatestNumActiveCh_pilot			= " LatestNumActiveCh_pilot "	;
		public const string LatestNumActiveCh_MAC			= " LatestNumActiveCh_MAC "		;
		public const string LatestNumActiveCh_data			= " LatestNumActiveCh_data "	;
		public const string LatestNumActiveCh_preamble		= " LatestNumActiveCh_preamble ";
		public const string LatestPreambleLen				= " LatestPreambleLen "			;
		public const string LatestPreambleMacIndex			= " LatestPreambleMacIndex "	;

		//Not acc to guidelines
		// Min-Max Equal to Average : Calculation method is same for Disp and Avg
		//AvgEvmRms_disp is only for reference, as this is used in many template files.
		public const string AvgEvmRms_disp					= " AvgEvmRms_disp "			;
		/// <summary>
		/// The averaged display set has the fourteen stems of one averaged channel family with
		/// "_disp" as suffix. It has no all1, all2 or extremes names.
		/// </summary>
		public const string AvgEvmPeak_disp					= " AvgEvmPeak_disp "			;
		public const string AvgMagError_disp				= " AvgMagError_disp "			;
		public const string AvgPhaseError_disp				= " AvgPhaseError_disp "		;
		public const string AvgIqOffset_disp				= " AvgIqOffset_disp "			;
		public const string AvgFrequencyError_disp			= " AvgFrequencyError_disp "	;
		public const string AvgRho_disp						= " AvgRho_disp "				;
		public const string AvgTimeOffset_disp				= " AvgTimeOffset_disp "		;
		public const string AvgPkCDE_disp					= " AvgPkCDE_disp "				;
		public const string AvgPkCDECodeIndex_disp			= " AvgPkCDECodeIndex_disp "	;
		public const string AvgPkCDECodeLevel_disp			= " AvgPkCDECodeLevel_disp "	;
		public const string AvgPkCDECodeAxis_disp			= " AvgPkCDECodeAxis_disp "		;
		public const string AvgMaxChTimingOffset_disp		= " AvgMaxChTimingOffset_disp " ;
		public const string AvgMaxChPhaseOffset_disp		= " AvgMaxChPhaseOffset_disp "	;
		
		//PkHold_EvmRms_disp is only for reference, as this is used in many template files.
		// Min-Peek Equal to Peek Hold : Calculation method is same for Disp and PkHold
		public const string PkHoldEvmRms_disp				= " PkHoldEvmRms_disp "			;
		/// <summary>
		/// The peak-hold display set has the same fourteen stems as the averaged display set, with
		/// PkHold as prefix, so each display name still pairs one to one across the two prefixes.
		/// </summary>
		public const string PkHoldEvmPeak_disp				= " PkHoldEvmPeak_disp "		;
		public const string PkHoldMagError_disp				= " PkHoldMagError_disp "		;
		public const string PkHoldPhaseError_disp			= " PkHoldPhaseError_disp "		;
		public const string PkHoldIqOffset_disp				= " PkHoldIqOffset_disp "		;
		public const string PkHoldFrequencyError_disp		= " PkHoldFrequencyError_disp "	;
		public const string PkHoldRho_disp					= " PkHoldRho_disp "			;
		public const string PkHoldTimeOffset_disp			= " PkHoldTimeOffset_disp "		;
		public const string PkHoldPkCDE_disp				= " PkHoldPkCDE_disp "			;
		public const string PkHoldPkCDECodeIndex_disp		= " PkHoldPkCDECodeIndex_disp " ;
		public const string PkHoldPkCDECodeLevel_disp		= " PkHoldPkCDECodeLevel_disp " ;
		public const string PkHoldPkCDECodeAxis_disp		= " PkHoldPkCDECodeAxis_disp "	;
		public const string PkHoldMaxChTimingOffset_disp	= " PkHoldMaxChTimingOffset_disp ";
		public const string PkHoldMaxChPhaseOffset_disp		= " PkHoldMaxChPhaseOffset_disp ";

		// Min-Slot Equal to Slot Newest : Calculation method is same for Disp and Slot
		public const string SlotEvmRms_disp					= " SlotEvmRms_disp "			;
		/// <summary>
		/// The slot display set also has fourteen names and follows the averaged stems rather than
		/// any one slot family's list. It includes MaxChTimingOffset and MaxChPhaseOffset but has
		/// no NumActiveCh or ModScheme name.
		/// </summary>
		public const string SlotEvmPeak_disp				= " SlotEvmPeak_disp "			;
		public const string SlotMagError_disp				= " SlotMagError_disp "			;
		public const string SlotPhaseError_disp				= " SlotPhaseError_disp "		;
		public const string SlotIqOffset_disp				= " SlotIqOffset_disp "			;
		public const string SlotFrequencyError_disp			= " SlotFrequencyError_disp "	;
		public const string SlotRho_disp					= " SlotRho_disp "				;
		public const string SlotTimeOffset_disp				= " SlotTimeOffset_disp "		;
		public const string SlotPkCDE_disp					= " SlotPkCDE_disp "			;
		public const string SlotPkCDECodeIndex_disp			= " SlotPkCDECodeIndex_disp " ;
		public const string SlotPkCDECodeLevel_disp			= " SlotPkCDECodeLevel_disp " ;
		public const string SlotPkCDECodeAxis_disp			= " SlotPkCDECodeAxis_disp "	;
		public const string SlotMaxChTimingOffset_disp		= " SlotMaxChTimingOffset_disp ";
		public const string SlotMaxChPhaseOffset_disp		= " SlotMaxChPhaseOffset_disp ";

		/// <summary>
		/// These three values are unpadded and equal their field names, unlike the padded display
		/// names next to them. SlotActiveChannelNum_disp and SlotTotalPower have no per-channel,
		/// averaged or peak-hold forms in this class.
		/// </summary>
		public const string SlotActiveState					= "SlotActiveState"			;
		public const string SlotActiveChannelNum_disp       = "SlotActiveChannelNum_disp"   ;
		public const string SlotTotalPower = "SlotTotalPower";

		// Trace Data Results
		public const string IqTrace							= " IqTrace "					;
		public const string ScalarResults					= " ScalarResults "				;
		public const string EvmTraceBurst					= " EvmTraceBurst "				;
		public const string MagErrTraceBurst				= " MagErrTraceBurst "			;
		public const string PhaseErrTraceBurst				= " PhaseErrTraceBurst "		;
		public const string DecPntsTraceBurst				= " DecPntsTraceBurst "			;

		/// <summary>
		/// The all1 and all2 trace groups have four names each, Evm, MagErr, PhaseErr and MeasIQ,
		/// using the lower-case suffix with an underscore.
		/// </summary>
		public const string Evm_all1						= " Evm_all1 "					;
		public const string MagErr_all1						= " MagErr_all1 "				;
		public const string PhaseErr_all1					= " PhaseErr_all1 "				;
		public const string MeasIQ_all1						= " MeasIQ_all1 "				;

		public const string Evm_all2						= " Evm_all2 "					;
		public const string MagErr_all2						= " MagErr_all2 "				;
		public const string PhaseErr_all2					= " PhaseErr_all2 "				;
		public const string MeasIQ_all2						= " MeasIQ_all2 "				;

		public const string DescrambledIqTrace				= " DescrambledIqTrace "		;
		public const string PassFailTrace					= " PassFailTrace "				;

		/// <summary>
		/// Each channel trace family has six names: the four that all1 and all2 have, plus SlotCDP
		/// and ActCh. That is two more than the all1 and all2 trace groups.
		/// </summary>
		public const string Evm_pilot						= " Evm_pilot "					;
		public const string MagErr_pilot					= " MagErr_pilot "				;
		public const string PhaseErr_pilot					= " PhaseErr_pilot "			;
		public const string MeasIQ_pilot					= " MeasIQ_pilot "				;
		public const string SlotCDP_pilot					= " SlotCDP_pilot "				;
		public const string ActCh_pilot						= " ActCh_pilot "				;

		public const string Evm_MAC							= " Evm_MAC "					;
		public const string MagErr_MAC						= " MagErr_MAC "				;
		public const string PhaseErr_MAC					= " PhaseErr_MAC "				;
		public const string MeasIQ_MAC						= " MeasIQ_MAC "				;
		public const string SlotCDP_MAC						= " SlotCDP_MAC "				;
		public const string ActCh_MAC						= " ActCh_MAC "					;

		public const string Evm_data						= " Evm_data "					;
		public const string MagErr_data						= " MagErr_data "				;
		public const string PhaseErr_data					= " PhaseErr_data "				;
		public const string MeasIQ_data						= " MeasIQ_data "				;
		public const string SlotCDP_data					= " SlotCDP_data "				;
		public const string ActCh_data						= " ActCh_data "				;

		public const string Evm_preamble					= " Evm_preamble "				;
		public const string MagErr_preamble					= " MagErr_preamble "			;
		public const string PhaseErr_preamble				= " PhaseErr_preamble "			;
		public const string MeasIQ_preamble					= " MeasIQ_preamble "			;
		public const string SlotCDP_preamble				= " SlotCDP_preamble "			;
		public const string ActCh_preamble					= " ActCh_preamble "			;

		/// <summary>
		/// The two summary names are followed by per-family scalar names for all six suffixes under
		/// the Avg, Pk and Slot prefixes. Here the peak prefix is Pk, while the single-value peak
		/// families above use PkHold, so the two sets cannot be matched by prefix alone.
		/// </summary>
		public const string AvgScalarSummary				= " AvgScalarSummary "			;
		public const string PkScalarSummary					= " PkScalarSummary "			;

		public const string AvgScalar_pilot					= " AvgScalar_pilot "			;
		public const string AvgScalar_MAC					= " AvgScalar_MAC "				;
		public const string AvgScalar_data					= " AvgScalar_data "			;
		public const string AvgScalar_preamble				= " AvgScalar_preamble "		;
		public const string AvgScalar_all1					= " AvgScalar_all1 "			;
		public const string AvgScalar_all2					= " AvgScalar_all2 "			;

		public const string PkScalar_pilot					= " PkScalar_pilot "			;
		public const string PkScalar_MAC					= " PkScalar_MAC "				;
		public const string PkScalar_data					= " PkScalar_data "				;
		public const string PkScalar_preamble				= " PkScalar_preamble "			;
		public const string PkScalar_all1					= " PkScalar_all1 "				;
		public const string PkScalar_all2					= " PkScalar_all2 "				;

		public const string SlotScalar_pilot				= " SlotScalar_pilot "			;
		public const string SlotScalar_MAC					= " SlotScalar_MAC "			;
		public const string SlotScalar_data					= " SlotScalar_data "			;
		public const string SlotScalar_preamble				= " SlotScalar_preamble "		;
		public const string SlotScalar_all1					= " SlotScalar_all1 "			;
		public const string SlotScalar_all2					= " SlotScalar_all2 "			;

		/// <summary>
		/// MeasIq_disp spells the stem with a lower-case q, while the per-family names are
		/// MeasIQ_pilot, MeasIQ_all1 and so on. The two spellings give different strings.
		/// </summary>
		public const string Evm_disp						= " Evm_disp "					;
		public const string MagErr_disp						= " MagErr_disp "				;
		public const string PhaseErr_disp					= " PhaseErr_disp "				;
		public const string MeasIq_disp						= " MeasIq_disp "				;
		public const string IqDispTrace						= " IqDispTrace "				;
		/// <summary>
		/// The value of IqCompensatedVector is a phrase with inner spaces rather than the padded
		/// field name, so the field name cannot be recovered from the value. IFullPolarVector and
		/// PassFailTrace_Disp further down also hold text that differs from their field names.
		/// </summary>
		public const string IqCompensatedVector = " QPSK EVM IQ Compensated Vector ";

		/// <summary>
		/// IPolarVector and QPolarVector keep the usual pattern, with the padded field name as
		/// value, unlike the full polar names that follow.
		/// </summary>
		public const string IPolarVector = " IPolarVector ";

		public const string QPolarVector = " QPolarVector ";
		
		public const string IFullPolarVector = " I Full Polar Vector ";

		public const string QFullPolarVector = " Q Polar Vector ";
		/// <summary>
		/// These five trace names go back to the usual padded field-name values. ActiveChannel is
		/// singular and differs from ActiveChannels near the top by one letter, so the two values
		/// are distinct strings.
		/// </summary>
		public const string DescrambledIqTraceForCaptureLength = " DescrambledIqTraceForCaptureLength ";
		public const string ScrambledIqTrace = " ScrambledIqTrace ";
		public const string IqWaveformTrace = " IqWaveformTrace ";
		public const string ChipPowerTrace = " ChipPowerTrace ";
		public const string ActiveChannel  = " ActiveChannel ";

		/// <summary>
		/// The display slot CDP names have four attributes: Active, BarWidth, CodeColor and
		/// CodeRate. The per-channel CDP blocks below carry only the first three, so CodeRate
		/// exists only in display form.
		/// </summary>
		public const string SlotCDP_disp					= " SlotCDP_disp "				;
		// Slot CDP
		public const string SlotCdpActive_disp				= " SlotCdpActive_disp "		;
		public const string SlotCdpBarWidth_disp			= " SlotCdpBarWidth_disp "		;
		public const string SlotCdpCodeColor_disp			= " SlotCdpCodeColor_disp "		;  
		public const string SlotCdpCodeRate_disp			= " SlotCdpCodeRate_disp "		; 
		/// <summary>
		/// ActCh_disp is unpadded, while ActCh_pilot, ActCh_MAC, ActCh_data and ActCh_preamble all
		/// have the surrounding spaces.
		/// </summary>
		public const string ActCh_disp						= "ActCh_disp"					;

		/// <summary>
		/// SlotCDE has one name for each of the four channel families plus a display name, and none
		/// for all1 or all2. This matches the SlotCDP set of one name per channel plus
		/// SlotCDP_disp.
		/// </summary>
		public const string SlotCDE_pilot					= " SlotCDE_pilot "				;
		public const string SlotCDE_MAC						= " SlotCDE_MAC "				;
		public const string SlotCDE_data					= " SlotCDE_data "				;
		public const string SlotCDE_preamble				= " SlotCDE_preamble "				;
		public const string SlotCDE_disp					= " SlotCDE_disp "				;

		public const string ChipVsTimeI						= " ChipVsTimeI "				;
		public const string ChipVsTimeQ						= " ChipVsTimeQ "				;

		public const string Waveform_all1					= " Waveform_all1 "				;
		public const string Waveform_all2					= " Waveform_all2 "				;

		/// <summary>
		/// The descrambled IQ names cover all six family suffixes, four channels plus all1 and
		/// all2. Here, unlike MeasIq_disp, the letters IQ are capitals.
		/// </summary>
		public const string MeasDscrmblIQ_pilot				= " MeasDscrmblIQ_pilot "		;
		public const string MeasDscrmblIQ_MAC				= " MeasDscrmblIQ_MAC "			;
		public const string MeasDscrmblIQ_data				= " MeasDscrmblIQ_data "		;
		public const string MeasDscrmblIQ_preamble			= " MeasDscrmblIQ_preamble "	;
		public const string MeasDscrmblIQ_all1				= " MeasDscrmblIQ_all1 "		;
		public const string MeasDscrmblIQ_all2				= " MeasDscrmblIQ_all2 "		;

		/// <summary>
		/// Each of the four channel families gets the three CDP attribute names, Active, BarWidth
		/// and CodeColor. All1 and all2 have no CDP attribute names.
		/// </summary>
		public const string SlotCdpActive_pilot				= " SlotCdpActive_pilot "		;
		public const string SlotCdpBarWidth_pilot			= " SlotCdpBarWidth_pilot "		;
		public const string SlotCdpCodeColor_pilot			= " SlotCdpCodeColor_pilot "	;

		public const string SlotCdpActive_MAC				= " SlotCdpActive_MAC "			;
		public const string SlotCdpBarWidth_MAC				= " SlotCdpBarWidth_MAC "		;
		public const string SlotCdpCodeColor_MAC			= " SlotCdpCodeColor_MAC "	;

		public const string SlotCdpActive_data				= " SlotCdpActive_data "		;
		public const string SlotCdpBarWidth_data			= " SlotCdpBarWidth_data "		;
		public const string SlotCdpCodeColor_data			= " SlotCdpCodeColor_data "	;

		public const string SlotCdpActive_preamble			= " SlotCdpActive_preamble "		;
		public const string SlotCdpBarWidth_preamble		= " SlotCdpBarWidth_preamble "		;
		public const string SlotCdpCodeColor_preamble		= " SlotCdpCodeColor_preamble "	;

		/// <summary>
		/// The active-channel list names exist for both CDP and CDE across the four channel
		/// families only. Neither has a display or all1 and all2 form.
		/// </summary>
		public const string SlotCDP_ActChList_pilot			= " SlotCDP_ActChList_pilot "	;
		public const string SlotCDP_ActChList_MAC			= " SlotCDP_ActChList_MAC "		;
		public const string SlotCDP_ActChList_data			= " SlotCDP_ActChList_data "	;
		public const string SlotCDP_ActChList_preamble		= " SlotCDP_ActChList_preamble "	;

		public const string SlotCDE_ActChList_pilot			= " SlotCDE_ActChList_pilot "	;
		public const string SlotCDE_ActChList_MAC			= " SlotCDE_ActChList_MAC "		;
		public const string SlotCDE_ActChList_data			= " SlotCDE_ActChList_data "	;
		public const string SlotCDE_ActChList_preamble		= " SlotCDE_ActChList_preamble "	;
		/// <summary>
		/// PassFailTrace_Disp holds " PassFailTraceForDisplay ", longer than its field name, while
		/// PassFailTrace above holds the padded field name. PassFail is unpadded and is the only
		/// value here that contains a slash.
		/// </summary>
		public const string PassFailTrace_Disp = " PassFailTraceForDisplay ";
		public const string PassFail = "EVDO EVM Pass/Fail Result";
	}
}
