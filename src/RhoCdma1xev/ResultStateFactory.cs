/*
 * Builds every result holder for the measurement when the factory is constructed, and hands the
 * name "ResultStateFactory" to the base class. The platform table is stored first. Then each
 * scalar result gets its own parameter object, grouped by burst or channel type and by averaged,
 * peak-hold, per-slot and display views. Next, a 90-entry list array named "MeasReadFetchResults"
 * is created, each entry is given an empty list, and named trace fields are taken from fixed
 * indices of that array. A set of standalone list parameters and a pass/fail flag follow, and
 * Initialize runs last, once every field is assigned.
 */
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
	public partial class ResultStateFactory : StateFactoryBase
	{
        #region Constructor
        /// <summary>
		/// Create the States and set "m_Platform" variable.
		/// </summary>
		/// <param name="platform">A Hashtable that contains the
        /// parameters that allow the application to make platform
        /// specific decisions.</param>
		public ResultStateFactory(Hashtable platform) :
            base("ResultStateFactory")
		{
			//
			// initialize the input variable
			//
			m_Platform = platform;
			// This is the EVM RMS value for the All burst
            m_sresEvmRms = new DoubleParameter();
			// This is the EVM Peak value for the All burst
            m_sresEvmPeak = new DoubleParameter();
			// This is the Mag Error value for the All burst
            m_sresMagError = new DoubleParameter();
			// This is the Phase Error value for the All burst
            m_sresPhaseError = new DoubleParameter();
			// This is the IQ offset value for the All burst
            m_sresIqOffset = new RelativeAmplitudeParameter();
			// This is the FreqError value for the All burst
            m_sresFrequencyError = new FrequencyParameter();
			// This is the Rho value for the All burst
            m_sresRho = new DoubleParameter();
			// This is the Number of Active Channels value for the
            // "All" burst type.
            m_sresActiveChannels = new IntParameter();
			// This is the Relative non-zero trigger offset time value 
            // between I and Q signal.
            m_sresTimeOffset = new DoubleParameter();
			// The All1 and All2 groups repeat the All-burst modulation set (EVM RMS and peak,
			// magnitude error, phase error, IQ offset, frequency error, rho), but without time
			// offset or active-channel count. As everywhere in this constructor, IQ offset is a
			// RelativeAmplitudeParameter, frequency error is a FrequencyParameter, and the other
			// values are doubles.
			m_sresEvmRmsAll1 = new DoubleParameter();
			m_sresEvmPeakAll1 = new DoubleParameter();
			m_sresMagErrorAll1 = new DoubleParameter();
			m_sresPhaseErrorAll1 = new DoubleParameter();
			m_sresIqOffsetAll1 = new RelativeAmplitudeParameter();
			m_sresFrequencyErrorAll1 = new FrequencyParameter();
			m_sresRhoAll1 = new DoubleParameter();
			// Second burst variant with the same seven results and the same types as the All1
			// group above, so code that handles one group can handle the other field for field.
			m_sresEvmRmsAll2 = new DoubleParameter();
			m_sresEvmPeakAll2 = new DoubleParameter();
			m_sresMagErrorAll2 = new DoubleParameter();
			m_sresPhaseErrorAll2 = new DoubleParameter();
			m_sresIqOffsetAll2 = new RelativeAmplitudeParameter();
			m_sresFrequencyErrorAll2 = new FrequencyParameter();
			m_sresRhoAll2 = new DoubleParameter();
			// Number of active Pilot channels
            m_sresActiveChannelsPilot = new IntParameter();
			// Number of active MAC channels
            m_sresActiveChannelsMac = new IntParameter();
			// Number of active Data channels
            m_sresActiveChannelsData = new IntParameter();
			// Preamble length, BPSK symbols.
            m_sresPreambleLength = new IntParameter();
			// Index to the MAC channel used to determine the preamble length.
            m_sresPreambleMacIndex = new IntParameter();
			// (dBm) Inactive MAC Peak Power
            m_sresMaxMacInactivePower = new DoubleParameter();
			// (dBm) Active Data Peak Power
            m_sresMaxDataActivePower = new DoubleParameter();
			// (dBm) Active Data Valley Power
            m_sresMinDataActivePower = new DoubleParameter();
			// Index of the first active slot.
            m_sresFirstSlotNum = new IntParameter();
			// Burst-specific twins of the pilot, MAC and data channel counts and of the preamble
			// length and MAC index above, kept as separate IntParameters so the two sets can hold
			// different values.
			m_sresActiveChannelsPilotBurst = new IntParameter();
			m_sresActiveChannelsMacBurst = new IntParameter();
			m_sresActiveChannelsDataBurst = new IntParameter();
			m_sresPreambleLengthBurst = new IntParameter();
			m_sresPreambleMacIndexBurst = new IntParameter();
			// Peak code domain error is a double, while the code level and code index that locate
			// it are integers. The same value-plus-location pattern repeats for the peak among
			// active codes in the next three fields.
			m_sresPeakCde = new DoubleParameter();
			m_sresPeakCdeCodeLevel = new IntParameter();
			m_sresPeakCdeCodeIndex = new IntParameter();
			m_sresPeakActiveCde = new DoubleParameter();
			m_sresPeakActiveCdeCodeLevel = new IntParameter();
			m_sresPeakActiveCdeCodeIndex = new IntParameter();
			// Level, index and axis integers that locate the inactive-MAC peak, the active-data
			// peak and the active-data valley. Their dBm power values are the doubles declared
			// above, so each power has three matching locator fields.
			m_sresMaxMacInactiveLevel = new IntParameter();
			m_sresMaxMacInactiveIndex = new IntParameter();
			m_sresMaxMacInactiveAxis = new IntParameter();
			m_sresMaxDataActiveLevel = new IntParameter();
			m_sresMaxDataActiveIndex = new IntParameter();
			m_sresMaxDataActiveAxis = new IntParameter();
			m_sresMinDataActiveLevel = new IntParameter();
			m_sresMinDataActiveIndex = new IntParameter();
			m_sresMinDataActiveAxis = new IntParameter();
			// Mean power is a single double with no locator fields, unlike the peak and valley
			// powers.
			m_sresMeanPower = new DoubleParameter();
			// Averaged results per channel type follow in a fixed order: pilot, MAC, data,
			// preamble. Each of the four groups has 14 fields: seven modulation values, time
			// offset, peak CDE with its code index, level and axis, and maximum channel timing and
			// phase offsets.
			m_sresAvgEvmRms_pilot = new DoubleParameter();
			m_sresAvgEvmPeak_pilot = new DoubleParameter();
			m_sresAvgMagError_pilot = new DoubleParameter();
			m_sresAvgPhaseError_pilot = new DoubleParameter();
			m_sresAvgIqOffset_pilot = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_pilot = new FrequencyParameter();
			m_sresAvgRho_pilot = new DoubleParameter();
			m_sresAvgTimeOffset_pilot = new DoubleParameter();
			m_sresAvgPkCDE_pilot = new DoubleParameter();
			m_sresAvgPkCDECodeIndex_pilot = new IntParameter();
			m_sresAvgPkCDECodeLevel_pilot = new IntParameter();
			m_sresAvgPkCDECodeAxis_pilot = new IntParameter();
			m_sresAvgMaxChTimingOffset_pilot = new DoubleParameter();
			m_sresAvgMaxChPhaseOffset_pilot = new DoubleParameter();
			// Averaged MAC group, with the same 14 fields and types as the pilot group so the
			// per-type groups stay parallel.
			m_sresAvgEvmRms_MAC = new DoubleParameter();
			m_sresAvgEvmPeak_MAC = new DoubleParameter();
			m_sresAvgMagError_MAC = new DoubleParameter();
			m_sresAvgPhaseError_MAC = new DoubleParameter();
			m_sresAvgIqOffset_MAC = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_MAC = new FrequencyParameter();
			m_sresAvgRho_MAC = new DoubleParameter();
			m_sresAvgTimeOffset_MAC = new DoubleParameter();
			m_sresAvgPkCDE_MAC = new DoubleParameter();
			m_sresAvgPkCDECodeIndex_MAC = new IntParameter();
			m_sresAvgPkCDECodeLevel_MAC = new IntParameter();
			m_sresAvgPkCDECodeAxis_MAC = new IntParameter();
			m_sresAvgMaxChTimingOffset_MAC = new DoubleParameter();
			m_sresAvgMaxChPhaseOffset_MAC = new DoubleParameter();
			// Averaged data group, same layout as pilot and MAC.
			m_sresAvgEvmRms_data = new DoubleParameter();
			m_sresAvgEvmPeak_data = new DoubleParameter();
			m_sresAvgMagError_data = new DoubleParameter();
			m_sresAvgPhaseError_data = new DoubleParameter();
			m_sresAvgIqOffset_data = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_data = new FrequencyParameter();
			m_sresAvgRho_data = new DoubleParameter();
			m_sresAvgTimeOffset_data = new DoubleParameter();
			m_sresAvgPkCDE_data = new DoubleParameter();
			m_sresAvgPkCDECodeIndex_data = new IntParameter();
			m_sresAvgPkCDECodeLevel_data = new IntParameter();
			m_sresAvgPkCDECodeAxis_data = new IntParameter();
			m_sresAvgMaxChTimingOffset_data = new DoubleParameter();
			m_sresAvgMaxChPhaseOffset_data = new DoubleParameter();
			// Averaged preamble group, same 14-field layout.
			m_sresAvgEvmRms_preamble = new DoubleParameter();
			m_sresAvgEvmPeak_preamble = new DoubleParameter();
			m_sresAvgMagError_preamble = new DoubleParameter();
			m_sresAvgPhaseError_preamble = new DoubleParameter();
			m_sresAvgIqOffset_preamble = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_preamble = new FrequencyParameter();
			m_sresAvgRho_preamble = new DoubleParameter();
			m_sresAvgTimeOffset_preamble = new DoubleParameter();
			m_sresAvgPkCDE_preamble = new DoubleParameter();
			m_sresAvgPkCDECodeIndex_preamble = new IntParameter();
			m_sresAvgPkCDECodeLevel_preamble = new IntParameter();
			m_sresAvgPkCDECodeAxis_preamble = new IntParameter();
			m_sresAvgMaxChTimingOffset_preamble = new DoubleParameter();
			m_sresAvgMaxChPhaseOffset_preamble = new DoubleParameter();
			// The averaged All1 and All2 groups have only eight fields each (the seven modulation
			// values plus time offset) and no peak CDE or maximum channel offset fields.
			m_sresAvgEvmRms_all1 = new DoubleParameter();
			m_sresAvgEvmPeak_all1 = new DoubleParameter();
			m_sresAvgMagError_all1 = new DoubleParameter();
			m_sresAvgPhaseError_all1 = new DoubleParameter();
			m_sresAvgIqOffset_all1 = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_all1 = new FrequencyParameter();
			m_sresAvgRho_all1 = new DoubleParameter();
			m_sresAvgTimeOffset_all1 = new DoubleParameter();
			m_sresAvgEvmRms_all2 = new DoubleParameter();
			m_sresAvgEvmPeak_all2 = new DoubleParameter();
			m_sresAvgMagError_all2 = new DoubleParameter();
			m_sresAvgPhaseError_all2 = new DoubleParameter();
			m_sresAvgIqOffset_all2 = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_all2 = new FrequencyParameter();
			m_sresAvgRho_all2 = new DoubleParameter();
			m_sresAvgTimeOffset_all2 = new DoubleParameter();
			// Averaged versions of the three power extremes, each with its level, index and axis
			// integers, in the same order as the single-measurement versions above: inactive-MAC
			// peak, active-data peak, active-data valley.
			m_sresAvgMaxMacInactivePower = new DoubleParameter();
			m_sresAvgMaxMacInactiveLevel = new IntParameter();
			m_sresAvgMaxMacInactiveIndex = new IntParameter();
			m_sresAvgMaxMacInactiveAxis = new IntParameter();
			m_sresAvgMaxDataActivePower = new DoubleParameter();
			m_sresAvgMaxDataActiveLevel = new IntParameter();
			m_sresAvgMaxDataActiveIndex = new IntParameter();
			m_sresAvgMaxDataActiveAxis = new IntParameter();
			m_sresAvgMinDataActivePower = new DoubleParameter();
			m_sresAvgMinDataActiveLevel = new IntParameter();
			m_sresAvgMinDataActiveIndex = new IntParameter();
			m_sresAvgMinDataActiveAxis = new IntParameter();
			// The peak-hold groups copy the averaged layout exactly: 14 fields each for pilot,
			// MAC, data and preamble, 8 each for All1 and All2, then the three power extremes with
			// locators. Adding a result to one view usually means adding it to the other.
			m_sresPkHoldEvmRms_pilot = new DoubleParameter();
			m_sresPkHoldEvmPeak_pilot = new DoubleParameter();
			m_sresPkHoldMagError_pilot = new DoubleParameter();
			m_sresPkHoldPhaseError_pilot = new DoubleParameter();
			m_sresPkHoldIqOffset_pilot = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_pilot = new FrequencyParameter();
			m_sresPkHoldRho_pilot = new DoubleParameter();
			m_sresPkHoldTimeOffset_pilot = new DoubleParameter();
			m_sresPkHoldPkCDE_pilot = new DoubleParameter();
			m_sresPkHoldPkCDECodeIndex_pilot = new IntParameter();
			m_sresPkHoldPkCDECodeLevel_pilot = new IntParameter();
			m_sresPkHoldPkCDECodeAxis_pilot = new IntParameter();
			m_sresPkHoldMaxChTimingOffset_pilot = new DoubleParameter();
			m_sresPkHoldMaxChPhaseOffset_pilot = new DoubleParameter();
			// Peak-hold MAC group, parallel to the averaged MAC group.
			m_sresPkHoldEvmRms_MAC = new DoubleParameter();
			m_sresPkHoldEvmPeak_MAC = new DoubleParameter();
			m_sresPkHoldMagError_MAC = new DoubleParameter();
			m_sresPkHoldPhaseError_MAC = new DoubleParameter();
			m_sresPkHoldIqOffset_MAC = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_MAC = new FrequencyParameter();
			m_sresPkHoldRho_MAC = new DoubleParameter();
			m_sresPkHoldTimeOffset_MAC = new DoubleParameter();
			m_sresPkHoldPkCDE_MAC = new DoubleParameter();
			m_sresPkHoldPkCDECodeIndex_MAC = new IntParameter();
			m_sresPkHoldPkCDECodeLevel_MAC = new IntParameter();
			m_sresPkHoldPkCDECodeAxis_MAC = new IntParameter();
			m_sresPkHoldMaxChTimingOffset_MAC = new DoubleParameter();
			m_sresPkHoldMaxChPhaseOffset_MAC = new DoubleParameter();
			// Peak-hold data group, parallel to the averaged data group.
			m_sresPkHoldEvmRms_data = new DoubleParameter();
			m_sresPkHoldEvmPeak_data = new DoubleParameter();
			m_sresPkHoldMagError_data = new DoubleParameter();
			m_sresPkHoldPhaseError_data = new DoubleParameter();
			m_sresPkHoldIqOffset_data = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_data = new FrequencyParameter();
			m_sresPkHoldRho_data = new DoubleParameter();
			m_sresPkHoldTimeOffset_data = new DoubleParameter();
			m_sresPkHoldPkCDE_data = new DoubleParameter();
			m_sresPkHoldPkCDECodeIndex_data = new IntParameter();
			m_sresPkHoldPkCDECodeLevel_data = new IntParameter();
			m_sresPkHoldPkCDECodeAxis_data = new IntParameter();
			m_sresPkHoldMaxChTimingOffset_data = new DoubleParameter();
			m_sresPkHoldMaxChPhaseOffset_data = new DoubleParameter();
			// Peak-hold preamble group, parallel to the averaged preamble group.
			m_sresPkHoldEvmRms_preamble = new DoubleParameter();
			m_sresPkHoldEvmPeak_preamble = new DoubleParameter();
			m_sresPkHoldMagError_preamble = new DoubleParameter();
			m_sresPkHoldPhaseError_preamble = new DoubleParameter();
			m_sresPkHoldIqOffset_preamble = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_preamble = new FrequencyParameter();
			m_sresPkHoldRho_preamble = new DoubleParameter();
			m_sresPkHoldTimeOffset_preamble = new DoubleParameter();
			m_sresPkHoldPkCDE_preamble = new DoubleParameter();
			m_sresPkHoldPkCDECodeIndex_preamble = new IntParameter();
			m_sresPkHoldPkCDECodeLevel_preamble = new IntParameter();
			m_sresPkHoldPkCDECodeAxis_preamble = new IntParameter();
			m_sresPkHoldMaxChTimingOffset_preamble = new DoubleParameter();
			m_sresPkHoldMaxChPhaseOffset_preamble = new DoubleParameter();
			// Peak-hold All1 and All2 groups, eight fields each like their averaged counterparts.
			m_sresPkHoldEvmRms_all1 = new DoubleParameter();
			m_sresPkHoldEvmPeak_all1 = new DoubleParameter();
			m_sresPkHoldMagError_all1 = new DoubleParameter();
			m_sresPkHoldPhaseError_all1 = new DoubleParameter();
			m_sresPkHoldIqOffset_all1 = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_all1 = new FrequencyParameter();
			m_sresPkHoldRho_all1 = new DoubleParameter();
			m_sresPkHoldTimeOffset_all1 = new DoubleParameter();
			m_sresPkHoldEvmRms_all2 = new DoubleParameter();
			m_sresPkHoldEvmPeak_all2 = new DoubleParameter();
			m_sresPkHoldMagError_all2 = new DoubleParameter();
			m_sresPkHoldPhaseError_all2 = new DoubleParameter();
			m_sresPkHoldIqOffset_all2 = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_all2 = new FrequencyParameter();
			m_sresPkHoldRho_all2 = new DoubleParameter();
			m_sresPkHoldTimeOffset_all2 = new DoubleParameter();
			// Peak-hold power extremes with level, index and axis locators, same order as the
			// averaged set.
			m_sresPkHoldMaxMacInactivePower = new DoubleParameter();
			m_sresPkHoldMaxMacInactiveLevel = new IntParameter();
			m_sresPkHoldMaxMacInactiveIndex = new IntParameter();
			m_sresPkHoldMaxMacInactiveAxis = new IntParameter();
			m_sresPkHoldMaxDataActivePower = new DoubleParameter();
			m_sresPkHoldMaxDataActiveLevel = new IntParameter();
			m_sresPkHoldMaxDataActiveIndex = new IntParameter();
			m_sresPkHoldMaxDataActiveAxis = new IntParameter();
			m_sresPkHoldMinDataActivePower = new DoubleParameter();
			m_sresPkHoldMinDataActiveLevel = new IntParameter();
			m_sresPkHoldMinDataActiveIndex = new IntParameter();
			m_sresPkHoldMinDataActiveAxis = new IntParameter();
			// Per-slot groups differ by type. Pilot adds an active-channel count but has no
			// maximum channel timing or phase offsets, so it has 13 fields instead of 14.
			m_sresSlotEvmRms_pilot = new DoubleParameter();
			m_sresSlotEvmPeak_pilot = new DoubleParameter();
			m_sresSlotMagError_pilot = new DoubleParameter();
			m_sresSlotPhaseError_pilot = new DoubleParameter();
			m_sresSlotIqOffset_pilot = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_pilot = new FrequencyParameter();
			m_sresSlotRho_pilot = new DoubleParameter();
			m_sresSlotNumActiveCh_pilot = new IntParameter();
			m_sresSlotTimeOffset_pilot = new DoubleParameter();
			m_sresSlotPkCDE_pilot = new DoubleParameter();
			m_sresSlotPkCDECodeIndex_pilot = new IntParameter();
			m_sresSlotPkCDECodeLevel_pilot = new IntParameter();
			m_sresSlotPkCDECodeAxis_pilot = new IntParameter();
			// The per-slot MAC group has the count and also both maximum channel offsets, giving
			// 15 fields.
			m_sresSlotEvmRms_MAC = new DoubleParameter();
			m_sresSlotEvmPeak_MAC = new DoubleParameter();
			m_sresSlotMagError_MAC = new DoubleParameter();
			m_sresSlotPhaseError_MAC = new DoubleParameter();
			m_sresSlotIqOffset_MAC = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_MAC = new FrequencyParameter();
			m_sresSlotRho_MAC = new DoubleParameter();
			m_sresSlotNumActiveCh_MAC = new IntParameter();
			m_sresSlotTimeOffset_MAC = new DoubleParameter();
			m_sresSlotPkCDE_MAC = new DoubleParameter();
			m_sresSlotPkCDECodeIndex_MAC = new IntParameter();
			m_sresSlotPkCDECodeLevel_MAC = new IntParameter();
			m_sresSlotPkCDECodeAxis_MAC = new IntParameter();
			m_sresSlotMaxChTimingOffset_MAC = new DoubleParameter();
			m_sresSlotMaxChPhaseOffset_MAC = new DoubleParameter();
			// The per-slot data group has the MAC group's 15 fields plus a modulation-scheme
			// integer, 16 in all, and it is the only group with that field.
			m_sresSlotEvmRms_data = new DoubleParameter();
			m_sresSlotEvmPeak_data = new DoubleParameter();
			m_sresSlotMagError_data = new DoubleParameter();
			m_sresSlotPhaseError_data = new DoubleParameter();
			m_sresSlotIqOffset_data = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_data = new FrequencyParameter();
			m_sresSlotRho_data = new DoubleParameter();
			m_sresSlotNumActiveCh_data = new IntParameter();
			m_sresSlotTimeOffset_data = new DoubleParameter();
			m_sresSlotPkCDE_data = new DoubleParameter();
			m_sresSlotPkCDECodeIndex_data = new IntParameter();
			m_sresSlotPkCDECodeLevel_data = new IntParameter();
			m_sresSlotPkCDECodeAxis_data = new IntParameter();
			m_sresSlotMaxChTimingOffset_data = new DoubleParameter();
			m_sresSlotMaxChPhaseOffset_data = new DoubleParameter();
			m_sresSlotModScheme_data = new IntParameter();
			// The per-slot preamble group has no maximum channel offsets. Its preamble length,
			// preamble index and active-channel count come after the CDE fields, not in the
			// position the pilot group uses for its count.
			m_sresSlotEvmRms_preamble = new DoubleParameter();
			m_sresSlotEvmPeak_preamble = new DoubleParameter();
			m_sresSlotMagError_preamble = new DoubleParameter();
			m_sresSlotPhaseError_preamble = new DoubleParameter();
			m_sresSlotIqOffset_preamble = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_preamble = new FrequencyParameter();
			m_sresSlotRho_preamble = new DoubleParameter();
			m_sresSlotTimeOffset_preamble = new DoubleParameter();
			m_sresSlotPkCDE_preamble = new DoubleParameter();
			m_sresSlotPkCDECodeIndex_preamble = new IntParameter();
			m_sresSlotPkCDECodeLevel_preamble = new IntParameter();
			m_sresSlotPkCDECodeAxis_preamble = new IntParameter();
			m_sresSlotPreambleLength = new IntParameter();
			m_sresSlotPreambleIndex = new IntParameter();
			m_sresSlotNumActiveCh_preamble = new IntParameter();
			// Per-slot All1 and All2 groups, eight fields each, same as the averaged and peak-hold
			// burst variants.
			m_sresSlotEvmRms_all1 = new DoubleParameter();
			m_sresSlotEvmPeak_all1 = new DoubleParameter();
			m_sresSlotMagError_all1 = new DoubleParameter();
			m_sresSlotPhaseError_all1 = new DoubleParameter();
			m_sresSlotIqOffset_all1 = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_all1 = new FrequencyParameter();
			m_sresSlotRho_all1 = new DoubleParameter();
			m_sresSlotTimeOffset_all1 = new DoubleParameter();
			m_sresSlotEvmRms_all2 = new DoubleParameter();
			m_sresSlotEvmPeak_all2 = new DoubleParameter();
			m_sresSlotMagError_all2 = new DoubleParameter();
			m_sresSlotPhaseError_all2 = new DoubleParameter();
			m_sresSlotIqOffset_all2 = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_all2 = new FrequencyParameter();
			m_sresSlotRho_all2 = new DoubleParameter();
			m_sresSlotTimeOffset_all2 = new DoubleParameter();
			// Per-slot power extremes with level, index and axis locators.
			m_sresSlotMaxMacInactivePower = new DoubleParameter();
			m_sresSlotMaxMacInactiveLevel = new IntParameter();
			m_sresSlotMaxMacInactiveIndex = new IntParameter();
			m_sresSlotMaxMacInactiveAxis = new IntParameter();
			m_sresSlotMaxDataActivePower = new DoubleParameter();
			m_sresSlotMaxDataActiveLevel = new IntParameter();
			m_sresSlotMaxDataActiveIndex = new IntParameter();
			m_sresSlotMaxDataActiveAxis = new IntParameter();
			m_sresSlotMinDataActivePower = new DoubleParameter();
			m_sresSlotMinDataActiveLevel = new IntParameter();
			m_sresSlotMinDataActiveIndex = new IntParameter();
			m_sresSlotMinDataActiveAxis = new IntParameter();
			// Integer counts and preamble values under the "Latest" prefix, one for each channel
			// type plus preamble length and MAC index. They are separate from the per-slot and
			// burst counts above.
			m_sresLatestNumActiveCh_pilot = new IntParameter();
			m_sresLatestNumActiveCh_MAC = new IntParameter();
			m_sresLatestNumActiveCh_data = new IntParameter();
			m_sresLatestNumActiveCh_preamble = new IntParameter();
			m_sresLatestPreambleLen = new IntParameter();
			m_sresLatestPreambleMacIndex = new IntParameter();
			// The display groups (averaged, peak-hold, per-slot) have the same 14 fields as a
			// channel-type group, so any one type's values can be copied into them field for
			// field.
			m_sresAvgEvmRms_disp = new DoubleParameter();
			m_sresAvgEvmPeak_disp = new DoubleParameter();
			m_sresAvgMagError_disp = new DoubleParameter();
			m_sresAvgPhaseError_disp = new DoubleParameter();
			m_sresAvgIqOffset_disp = new RelativeAmplitudeParameter();
			m_sresAvgFrequencyError_disp = new FrequencyParameter();
			m_sresAvgRho_disp = new DoubleParameter();
			m_sresAvgTimeOffset_disp = new DoubleParameter();
			m_sresAvgPkCDE_disp = new DoubleParameter();
			m_sresAvgPkCDECodeIndex_disp = new IntParameter();
			m_sresAvgPkCDECodeLevel_disp = new IntParameter();
			m_sresAvgPkCDECodeAxis_disp = new IntParameter();
			m_sresAvgMaxChTimingOffset_disp = new DoubleParameter();
			m_sresAvgMaxChPhaseOffset_disp = new DoubleParameter();
			// Peak-hold display group, same 14-field layout.
			m_sresPkHoldEvmRms_disp = new DoubleParameter();
			m_sresPkHoldEvmPeak_disp = new DoubleParameter();
			m_sresPkHoldMagError_disp = new DoubleParameter();
			m_sresPkHoldPhaseError_disp = new DoubleParameter();
			m_sresPkHoldIqOffset_disp = new RelativeAmplitudeParameter();
			m_sresPkHoldFrequencyError_disp = new FrequencyParameter();
			m_sresPkHoldRho_disp = new DoubleParameter();
			m_sresPkHoldTimeOffset_disp = new DoubleParameter();
			m_sresPkHoldPkCDE_disp = new DoubleParameter();
			m_sresPkHoldPkCDECodeIndex_disp = new IntParameter();
			m_sresPkHoldPkCDECodeLevel_disp = new IntParameter();
			m_sresPkHoldPkCDECodeAxis_disp = new IntParameter();
			m_sresPkHoldMaxChTimingOffset_disp = new DoubleParameter();
			m_sresPkHoldMaxChPhaseOffset_disp = new DoubleParameter();
			// Per-slot display group. It also has both maximum channel offsets, which the per-slot
			// pilot and preamble groups lack.
			m_sresSlotEvmRms_disp = new DoubleParameter();
			m_sresSlotEvmPeak_disp = new DoubleParameter();
			m_sresSlotMagError_disp = new DoubleParameter();
			m_sresSlotPhaseError_disp = new DoubleParameter();
			m_sresSlotIqOffset_disp = new RelativeAmplitudeParameter();
			m_sresSlotFrequencyError_disp = new FrequencyParameter();
			m_sresSlotRho_disp = new DoubleParameter();
			m_sresSlotTimeOffset_disp = new DoubleParameter();
			m_sresSlotPkCDE_disp = new DoubleParameter();
			m_sresSlotPkCDECodeIndex_disp = new IntParameter();
			m_sresSlotPkCDECodeLevel_disp = new IntParameter();
			m_sresSlotPkCDECodeAxis_disp = new IntParameter();
			m_sresSlotMaxChTimingOffset_disp = new DoubleParameter();
			m_sresSlotMaxChPhaseOffset_disp = new DoubleParameter();
			// Slot-level display extras: a boolean active state, an integer active-channel number
			// and a double total power.
			m_sresSlotActiveState = new BooleanParameter();
			m_sresSlotActChNum_disp = new IntParameter();
			m_sresSlotTotalPower = new DoubleParameter();
            // All array-backed list results live in one SAListParameterArray of doubles, addressed
            // by index.
            m_Results = new SAListParameterArray<double>();
            m_Results.Key = "MeasReadFetchResults";
            // The highest index read below is 89, so the size must stay at least 90. With a
            // smaller size, the index reads below would go past the end of the array.
            m_Results.Size = 90;
            // The whole array is marked SaveRecallType.Ignore as one unit. The standalone list
            // parameters created after the aliasing are not affected by this setting.
            m_Results.SaveRecallType = SaveRecallType.Ignore;
			// Runs for i = 0 to 89, 90 passes, so every slot holds a zero-length list of doubles
			// before any measurement writes to it.
			for ( int i = 0; i < m_Results.Size; i++ )
			{
				// A new empty array is made for each slot, so no two slots start out sharing the
				// same list.
				m_Results[i].Value = new SAListValue<double>( new double[] {} );
			}
			// Each named field takes the array entry at a fixed index, so this table decides which
			// slot a field stands for. Indices 0 and 1 are the IQ trace and the scalar results,
			// and 2 to 5 are the burst EVM, magnitude error, phase error and decision-point
			// traces.
			m_vresIqTrace = m_Results[0];
			m_vresScalarResults = m_Results[1];
			m_vresEvmTraceBurst = m_Results[2];
			m_vresMagErrTraceBurst = m_Results[3];
			m_vresPhaseErrTraceBurst = m_Results[4];
			m_vresDecPntsTraceBurst = m_Results[5];
			// Indices 6 to 13 hold four traces each for All1 and then All2, in this order: EVM,
			// magnitude error, phase error, measured IQ.
			m_vresEvm_all1 = m_Results[6];
			m_vresMagErr_all1 = m_Results[7];
			m_vresPhaseErr_all1 = m_Results[8];
			m_vresMeasIQ_all1 = m_Results[9];
			m_vresEvm_all2 = m_Results[10];
			m_vresMagErr_all2 = m_Results[11];
			m_vresPhaseErr_all2 = m_Results[12];
			m_vresMeasIQ_all2 = m_Results[13];
			// Descrambled IQ trace at 14 and pass/fail trace at 15. The display pass/fail trace
			// has its own slot at 89.
			m_vresDescrambledIqTrace = m_Results[14];
			m_vresPassFailTrace = m_Results[15];
			// Indices 16 to 39 are four blocks of six for pilot, MAC, data and preamble, each
			// ordered EVM, magnitude error, phase error, measured IQ, slot CDP, active channels.
			// For example, the data block starts at 16 + 2 × 6 = 28.
			m_vresEvm_pilot = m_Results[16];
			m_vresMagErr_pilot = m_Results[17];
			m_vresPhaseErr_pilot = m_Results[18];
			m_vresMeasIQ_pilot = m_Results[19];
			m_vresSlotCDP_pilot = m_Results[20];
			m_vresActCh_pilot = m_Results[21];
			m_vresEvm_MAC = m_Results[22];
			m_vresMagErr_MAC = m_Results[23];
			m_vresPhaseErr_MAC = m_Results[24];
			m_vresMeasIQ_MAC = m_Results[25];
			m_vresSlotCDP_MAC = m_Results[26];
			m_vresActCh_MAC = m_Results[27];
			m_vresEvm_data = m_Results[28];
			m_vresMagErr_data = m_Results[29];
			m_vresPhaseErr_data = m_Results[30];
			m_vresMeasIQ_data = m_Results[31];
			m_vresSlotCDP_data = m_Results[32];
			m_vresActCh_data = m_Results[33];
			m_vresEvm_preamble = m_Results[34];
			m_vresMagErr_preamble = m_Results[35];
			m_vresPhaseErr_preamble = m_Results[36];
			m_vresMeasIQ_preamble = m_Results[37];
			m_vresSlotCDP_preamble = m_Results[38];
			m_vresActCh_preamble = m_Results[39];
			// Averaged and peak scalar summaries sit at 40 and 41, just before the per-type scalar
			// lists.
			m_vresAvgScalarSummary = m_Results[40];
			m_vresPkScalarSummary = m_Results[41];
			// Averaged scalar lists at 42 to 47, in the order pilot, MAC, data, preamble, All1,
			// All2.
			m_vresAvgScalar_pilot = m_Results[42];
			m_vresAvgScalar_MAC = m_Results[43];
			m_vresAvgScalar_data = m_Results[44];
			m_vresAvgScalar_preamble = m_Results[45];
			m_vresAvgScalar_all1 = m_Results[46];
			m_vresAvgScalar_all2 = m_Results[47];
			// Peak scalar lists at 48 to 53, in the same six-type order as the averaged lists, so
			// the peak list for a type is its averaged index plus 6.
			m_vresPkScalar_pilot = m_Results[48];
			m_vresPkScalar_MAC = m_Results[49];
			m_vresPkScalar_data = m_Results[50];
			m_vresPkScalar_preamble = m_Results[51];
			m_vresPkScalar_all1 = m_Results[52];
			m_vresPkScalar_all2 = m_Results[53];
			// Per-slot scalar lists at 54 to 59, in the same six-type order, which is another 6
			// further on.
			m_vresSlotScalar_pilot = m_Results[54];
			m_vresSlotScalar_MAC = m_Results[55];
			m_vresSlotScalar_data = m_Results[56];
			m_vresSlotScalar_preamble = m_Results[57];
			m_vresSlotScalar_all1 = m_Results[58];
			m_vresSlotScalar_all2 = m_Results[59];
			// Indices 61 to 73 hold the active-channel list, the display EVM, magnitude and phase
			// traces, and the waveform, chip power, IQ and chip-versus-time traces.
			m_vresActiveChannel = m_Results[61];
			m_vresEvm_disp = m_Results[62];
			m_vresMagErr_disp = m_Results[63];
			m_vresPhaseErr_disp = m_Results[64];
			m_vresIqWaveformTrace = m_Results[65];
			m_vresChipPowerTrace = m_Results[66];
			m_vresMeasIq_disp = m_Results[67];
			m_vresScrambledIqTrace = m_Results[68];
			m_vresChipVsTimeI = m_Results[69];
			m_vresChipVsTimeQ = m_Results[70];
			m_vresDescrambledIqTraceForCaptureLength = m_Results[71];
			m_vresIqDispTrace = m_Results[72];
			m_vresIqCompensatedVector = m_Results[73];
			m_IPolarVector = m_Results[74];
			m_QPolarVector = m_Results[75];
			m_IFullPolarVector = m_Results[76];
			m_QFullPolarVector = m_Results[77];
			// Display CDP data at 78 to 82, with bar width, code color, active flag and code rate
			// as separate lists, then the display active-channel list at 83.
			m_vresSlotCDP_disp = m_Results[78];
			m_vresSlotCdpBarWidth_disp = m_Results[79];
			m_vresSlotCdpCodeColor_disp = m_Results[80];
			m_vresSlotCdpActive_disp = m_Results[81];
			m_vresSlotCdpCodeRate_disp = m_Results[82];
			m_vresActCh_disp = m_Results[83];
			// Slot CDE lists at 84 to 87, in the order pilot, MAC, data, preamble, with the
			// display version at 88.
			m_vresSlotCDE_pilot = m_Results[84];
			m_vresSlotCDE_MAC = m_Results[85];
			m_vresSlotCDE_data = m_Results[86];
			m_vresSlotCDE_preamble = m_Results[87];
			m_vresSlotCDE_disp = m_Results[88];
			// This last alias uses index 89, the final slot of the 90-entry array.
			m_vresPassFailTrace_disp = m_Results[89];
            // These list parameters are created on their own instead of being taken from the
            // array. They are not reached through the array's key, are not covered by its Ignore
            // setting, and get no empty list here, unlike the array slots.
            m_vresIqWaveform_all1 = new SAListParameter<double>();
            m_vresIqWaveform_all2 = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_pilot = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_MAC = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_data = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_preamble = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_all1 = new SAListParameter<double>();
            m_vresMeasDscrmblIQ_all2 = new SAListParameter<double>();
            // Per-type CDP active flag, bar width and code color lists. Their display counterparts
            // are array slots 79 to 81.
            m_vresSlotCdpActive_pilot = new SAListParameter<double>();
            m_vresSlotCdpBarWidth_pilot = new SAListParameter<double>();
            m_vresSlotCdpCodeColor_pilot = new SAListParameter<double>();
            m_vresSlotCdpActive_MAC = new SAListParameter<double>();
            m_vresSlotCdpBarWidth_MAC = new SAListParameter<double>();
            m_vresSlotCdpCodeColor_MAC = new SAListParameter<double>();
            m_vresSlotCdpActive_data = new SAListParameter<double>();
            m_vresSlotCdpBarWidth_data = new SAListParameter<double>();
            m_vresSlotCdpCodeColor_data = new SAListParameter<double>();
            m_vresSlotCdpActive_preamble = new SAListParameter<double>();
            m_vresSlotCdpBarWidth_preamble = new SAListParameter<double>();
            m_vresSlotCdpCodeColor_preamble = new SAListParameter<double>();
            // Active-channel lists for CDP and then CDE, one for each of pilot, MAC, data and
            // preamble.
            m_vresSlotCDP_ActChList_pilot = new SAListParameter<double>();
            m_vresSlotCDP_ActChList_MAC = new SAListParameter<double>();
            m_vresSlotCDP_ActChList_data = new SAListParameter<double>();
            m_vresSlotCDP_ActChList_preamble = new SAListParameter<double>();
            m_vresSlotCDE_ActChList_pilot = new SAListParameter<double>();
            m_vresSlotCDE_ActChList_MAC = new SAListParameter<double>();
            m_vresSlotCDE_ActChList_data = new SAListParameter<double>();
            m_vresSlotCDE_ActChList_preamble = new SAListParameter<double>();
            // A single boolean pass/fail result, separate from the pass/fail trace lists at
            // indices 15 and 89.
            m_PassFail = new BooleanParameter();
			// Initialize is called only after every field above is assigned, so anything it reads
			// from them is already set. Moving the call earlier would run it while later fields
			// are still unassigned.
			Initialize();
		}
		#endregion
	}
}
