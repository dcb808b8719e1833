/*
 * Builds fixed spectrum-emission-mask settings for three CDMA-family radio standards. Each set
 * goes into its own lazily created static RadioStdDependentParams field on the partial class
 * RadioStandardOnSem. Each initializer returns at once if its field is already set, so a repeat
 * call keeps the existing object and any edits made to it. Every set has a channel section of
 * two-entry arrays and, for the BTS and MS sides, six-entry offset arrays that are parallel: index
 * i in every offset array describes the same offset. Nothing here reads or checks the values, so
 * the consistency between arrays noted below is kept by hand.
 */
using System;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
        /// <summary>
        /// Fills m_tdscdmaParams on the first call only. Of the three sets here, it is the only one
        /// that turns the RRC filter on and also uses a positive-peak detector for the offsets.
        /// </summary>
        private static void InitializeStandardTdsCdma()
        {
            // If the field is already set, this guard returns before anything is rebuilt, so a
            // later call neither resets edited values nor allocates new arrays.
            if (m_tdscdmaParams != null) return; //this is only for TDS-CDMA std, should only once

            m_tdscdmaParams = new RadioStdDependentParams();

            m_tdscdmaParams.MeasType = RefType.ChannelPower;
            // Every Chan* array in this set has two entries; a new or edited Chan* array should
            // keep that two-entry length to match the others.
            m_tdscdmaParams.ChanIntegBW = new double[] { 1.28e+006, 1.28e+006 };
            m_tdscdmaParams.ChanSpan = new double[] { 1.6e+006, 1.6e+006 };
            m_tdscdmaParams.ChanSweepTime = new double[] { 0.0532, 0.0532 };
            m_tdscdmaParams.ChanSweepTimeAuto = new bool[] { true, true };
            m_tdscdmaParams.ChanResolutionBW = new double[] { 30000, 30000 };
            m_tdscdmaParams.ChanResolutionBWAuto = new bool[] { false, false };
            // Video bandwidth equals the channel RBW times ChanVbwRbwRatio: 30000 × 10 = 300000.
            // Changing one of the three without the others breaks that relation.
            m_tdscdmaParams.ChanVideoBW = new double[] { 300000, 300000 };
            m_tdscdmaParams.ChanVideoBWAuto = new bool[] { true, true };
            m_tdscdmaParams.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_tdscdmaParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_tdscdmaParams.RrcFilter = true;
            m_tdscdmaParams.FilterAlpha = 0.22;
            m_tdscdmaParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_tdscdmaParams.ViewNumSelection = 1;
            m_tdscdmaParams.ChannelDetector = DetectorMode.PosPeak;

            // Entries 4 and 5 (zero-based) are off. Their frequencies repeat entry 3's 2300000 to
            // 4000000 range, so the disabled slots still carry a start below their stop.
            m_tdscdmaParams.OffsetStateBTS = new bool[] { true, true, true, true, false, false };
            m_tdscdmaParams.OffsetDetector = DetectorMode.PosPeak;

            // The enabled BTS offsets tile one unbroken range, with each stop equal to the next
            // start: 815000 to 1015000, 1015000 to 1815000, 1815000 to 2300000, then 2300000 to
            // 4000000.
            m_tdscdmaParams.OffsetStartFrequencyBTS = new double[] { 815000, 1015000, 1815000, 2300000, 2300000, 2300000 };
            m_tdscdmaParams.OffsetStopFrequencyBTS = new double[] { 1015000, 1815000, 2300000, 4000000, 4000000, 4000000 };

            m_tdscdmaParams.OffsetSweepTimeBTS = new double[] { 0.05, 0.03200000001, 0.03, 0.03680000001, 0.03, 0.03 };
            m_tdscdmaParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            // Entries 0 to 3 keep VBW at ten times RBW, for example 50000 × 10 = 500000 at entry
            // 3. Entries 4 and 5 use 1000000 for both with a ratio of 1, so VBW = RBW × ratio
            // holds at every index.
            m_tdscdmaParams.OffsetResolutionBWBTS = new double[] { 30000, 30000, 30000, 50000, 1000000, 1000000 };
            m_tdscdmaParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_tdscdmaParams.OffsetVideoBWBTS = new double[] { 300000, 300000, 300000, 500000, 1000000, 1000000 };
            m_tdscdmaParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tdscdmaParams.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 1, 1 };
            m_tdscdmaParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 20, 1, 1 };

            // At every BTS index the relative limit is the absolute limit minus 26: -28 gives -54,
            // -36 gives -62, and -21 gives -47.
            m_tdscdmaParams.OffsetLimitAbsStartBTS = new double[] { -28, -28, -36, -21, -21, -21 };
            m_tdscdmaParams.OffsetLimitAbsStopBTS = new double[] { -28, -36, -36, -21, -21, -21 };
            // Stop-auto is false only at entry 1, the one entry whose start and stop limits differ
            // (-28 to -36 absolute, -54 to -62 relative). Every other entry has equal start and
            // stop values and a true flag.
            m_tdscdmaParams.OffsetLimitAbsStopAutoBTS = new bool[] { true, false, true, true, true, true };
            m_tdscdmaParams.OffsetLimitRelStartBTS = new double[] { -54, -54, -62, -47, -47, -47 };
            m_tdscdmaParams.OffsetLimitRelStopBTS = new double[] { -54, -62, -62, -47, -47, -47 };
            m_tdscdmaParams.OffsetLimitRelStopAutoBTS = new bool[] { true, false, true, true, true, true };
            // Stored as System.Enum, so a reader must cast each element back to FailMask. Every
            // BTS entry uses Rel.
            m_tdscdmaParams.OffsetLimitFailMaskBTS = new Enum[] { FailMask.Rel, FailMask.Rel, FailMask.Rel, FailMask.Rel, FailMask.Rel, FailMask.Rel };

            // Three MS offsets are enabled. The third starts at 2900000, which leaves a gap after
            // the second offset's 2385000 stop. The disabled slots repeat the third offset's
            // 2900000 to 3500000 range.
            m_tdscdmaParams.OffsetStateMS = new bool[] { true, true, true, false, false, false };
            m_tdscdmaParams.OffsetStartFrequencyMS = new double[] { 815000, 1800000, 2900000, 2900000, 2900000, 2900000 };
            m_tdscdmaParams.OffsetStopFrequencyMS = new double[] { 1800000, 2385000, 3500000, 3500000, 3500000, 3500000 };

            m_tdscdmaParams.OffsetSweepTimeMS = new double[] { 0.06466666667, 0.03, 0.03, 0.03, 0.03, 0.03 };
            m_tdscdmaParams.OffsetSweepTimeAutoMS = new bool[] { true, true, true, true, true, true };
            // MS RBW and VBW follow the same ratio rule as BTS: 50000 × 10 = 500000 at entry 2,
            // and 1000000 × 1 at entries 3 to 5.
            m_tdscdmaParams.OffsetResolutionBWMS = new double[] { 30000, 30000, 50000, 1000000, 1000000, 1000000 };
            m_tdscdmaParams.OffsetResolutionBWAutoMS = new bool[] { false, false, false, false, false, false };
            m_tdscdmaParams.OffsetVideoBWMS = new double[] { 300000, 300000, 500000, 1000000, 1000000, 1000000 };
            m_tdscdmaParams.OffsetVideoBWAutoMS = new bool[] { true, true, true, true, true, true };
            m_tdscdmaParams.OffsetVbwRbwRatioMS = new double[] { 10, 10, 10, 1, 1, 1 };
            m_tdscdmaParams.OffsetMeasBWMS = new int[] { 1, 1, 20, 1, 1, 1 };

            // MS absolute limits are flat at every index, matching their all-true stop-auto flags.
            // The relative limits of entries 0 and 1 step from -35.21 to -49 and from -49 to
            // -58.945, and those two are the entries whose RelStopAuto flag is false.
            m_tdscdmaParams.OffsetLimitAbsStartMS = new double[] { -71.3, -71.3, -56.07, -56.07, -56.07, -56.07 };
            m_tdscdmaParams.OffsetLimitAbsStopMS = new double[] { -71.3, -71.3, -56.07, -56.07, -56.07, -56.07 };
            m_tdscdmaParams.OffsetLimitAbsStopAutoMS = new bool[] { true, true, true, true, true, true };
            m_tdscdmaParams.OffsetLimitRelStartMS = new double[] { -35.21, -49, -44, -44, -44, -44 };
            m_tdscdmaParams.OffsetLimitRelStopMS = new double[] { -49, -58.945, -44, -44, -44, -44 };
            m_tdscdmaParams.OffsetLimitRelStopAutoMS = new bool[] { false, false, true, true, true, true };
            // AbsAndRel is used for every MS offset, unlike the Rel-only BTS side.
            m_tdscdmaParams.OffsetLimitFailMaskMS = new Enum[] { FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsAndRel };
        }

        /// <summary>
        /// Fills m_cdma2kParams once, using the same null guard as the TDS-CDMA initializer. Its
        /// offsets use an RMS detector and the RRC filter is off.
        /// </summary>
        private static void InitializeStandardCdma2k()
        {
            if (m_cdma2kParams != null) return;

            m_cdma2kParams = new RadioStdDependentParams();

            m_cdma2kParams.MeasType = RefType.ChannelPower;
            m_cdma2kParams.ChanIntegBW = new double[] { 1.23e+006, 1.23e+006 };
            m_cdma2kParams.ChanSpan = new double[] { 1.25e+006, 1.25e+006 };
            m_cdma2kParams.ChanSweepTime = new double[] { 0.003389333333, 0.003389333333 };
            m_cdma2kParams.ChanSweepTimeAuto = new bool[] { true, true };
            m_cdma2kParams.ChanResolutionBW = new double[] { 24600, 24600 };
            m_cdma2kParams.ChanResolutionBWAuto = new bool[] { false, false };
            // Channel VBW equals RBW here, matching the ratio of 1: 24600 × 1 = 24600.
            m_cdma2kParams.ChanVideoBW = new double[] { 24600, 24600 };
            m_cdma2kParams.ChanVideoBWAuto = new bool[] { true, true };
            m_cdma2kParams.ChanVbwRbwRatio = new double[] { 1, 1 };
            m_cdma2kParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_cdma2kParams.RrcFilter = false;
            m_cdma2kParams.FilterAlpha = 0.22;
            m_cdma2kParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_cdma2kParams.ViewNumSelection = 1;
            m_cdma2kParams.ChannelDetector = DetectorMode.PosPeak;

            // Only entries 0 to 2 are enabled on the BTS side. The disabled entries 3 to 5 still
            // carry their own ranges, which differ from the enabled ones.
            m_cdma2kParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_cdma2kParams.OffsetDetector = DetectorMode.RMS;

            // The enabled BTS ranges run 750000 to 780000, 780000 to 1980000 and 1980000 to
            // 4000000, with each stop equal to the next start.
            m_cdma2kParams.OffsetStartFrequencyBTS = new double[] { 750000, 780000, 1980000, 3250000, 7000000, 7000000 };
            m_cdma2kParams.OffsetStopFrequencyBTS = new double[] { 780000, 1980000, 4000000, 4000000, 12000000, 12000000 };

            m_cdma2kParams.OffsetSweepTimeBTS = new double[] { 0.49388, 0.1039733333, 0.1750266667, 1.521470133, 0.001, 0.001 };
            m_cdma2kParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_cdma2kParams.OffsetResolutionBWBTS = new double[] { 3000, 30000, 30000, 6250, 1000000, 1000000 };
            m_cdma2kParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            // VBW is RBW × 0.01 at each index: 3000 gives 30, 30000 gives 300, and 1000000 gives
            // 10000. Entry 3 stores 62 where 6250 × 0.01 gives 62.5.
            m_cdma2kParams.OffsetVideoBWBTS = new double[] { 30, 300, 300, 62, 10000, 10000 };
            m_cdma2kParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_cdma2kParams.OffsetVbwRbwRatioBTS = new double[] { 0.01, 0.01, 0.01, 0.01, 0.01, 0.01 };
            // Entry 0 alone uses 10 here; it also has the narrowest range (30000 wide) and the
            // narrowest RBW.
            m_cdma2kParams.OffsetMeasBWBTS = new int[] { 10, 1, 1, 1, 1, 1 };

            m_cdma2kParams.OffsetLimitAbsStartBTS = new double[] { -27, -27, -27, -46, -13, -13 };
            m_cdma2kParams.OffsetLimitAbsStopBTS = new double[] { -27, -27, -27, -46, -13, -13 };
            // Unlike the TDS-CDMA set, start and stop limits are equal at every index, and
            // stop-auto is false only at the disabled entry 5.
            m_cdma2kParams.OffsetLimitAbsStopAutoBTS = new bool[] { true, true, true, true, true, false };
            m_cdma2kParams.OffsetLimitRelStartBTS = new double[] { -45, -45, -55, -55, -55, -55 };
            m_cdma2kParams.OffsetLimitRelStopBTS = new double[] { -45, -45, -55, -55, -55, -55 };
            m_cdma2kParams.OffsetLimitRelStopAutoBTS = new bool[] { true, true, true, true, true, false };
            // Every offset is defined by start and stop frequency. This is a single array, with no
            // separate BTS or MS variant.
            m_cdma2kParams.OffsetFreqDefineArray = new Enum[] { OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop };
            // Entry 3 is the only Rel entry; the other five use Abs.
            m_cdma2kParams.OffsetLimitFailMaskBTS = new Enum[] { FailMask.Abs, FailMask.Abs, FailMask.Abs, FailMask.Rel, FailMask.Abs, FailMask.Abs };

            // Two MS offsets are enabled: 885000 to 1980000 and 1980000 to 4000000.
            m_cdma2kParams.OffsetStateMS = new bool[] { true, true, false, false, false, false };
            m_cdma2kParams.OffsetStartFrequencyMS = new double[] { 885000, 1980000, 2250000, 8000000, 12000000, 12000000 };
            m_cdma2kParams.OffsetStopFrequencyMS = new double[] { 1980000, 4000000, 4000000, 11500000, 14500000, 14500000 };

            m_cdma2kParams.OffsetSweepTimeMS = new double[] { 0.09488, 0.1750266667, 0.003550083333, 0.001, 0.001, 0.001 };
            // This assigns the BTS array itself, not a copy. The MS and BTS auto flags are one
            // array object, so writing an element through either property changes both. The same
            // holds for the VBW-auto and ratio assignments below.
            m_cdma2kParams.OffsetSweepTimeAutoMS = m_cdma2kParams.OffsetSweepTimeAutoBTS;
            m_cdma2kParams.OffsetResolutionBWMS = new double[] { 30000, 30000, 6250, 1000000, 1000000, 1000000 };
            m_cdma2kParams.OffsetResolutionBWAutoMS = new bool[] { false, false, false, false, false, false };
            // Because the ratio array is shared with BTS, the MS ratio is also 0.01, and the VBW
            // values follow it: 30000 gives 300, and 1000000 gives 10000.
            m_cdma2kParams.OffsetVideoBWMS = new double[] { 300, 300, 62, 10000, 10000, 10000 };
            m_cdma2kParams.OffsetVideoBWAutoMS = m_cdma2kParams.OffsetVideoBWAutoBTS;
            m_cdma2kParams.OffsetVbwRbwRatioMS = m_cdma2kParams.OffsetVbwRbwRatioBTS;
            m_cdma2kParams.OffsetMeasBWMS = new int[] { 1, 1, 1, 1, 1, 1 };

            m_cdma2kParams.OffsetLimitAbsStartMS = new double[] { -70.13, -70.13, -35, -13, -13, -13 };
            m_cdma2kParams.OffsetLimitAbsStopMS = new double[] { -70.13, -70.13, -35, -13, -13, -13 };
            m_cdma2kParams.OffsetLimitAbsStopAutoMS = new bool[] { true, true, true, true, true, false };
            m_cdma2kParams.OffsetLimitRelStartMS = new double[] { -42, -54, -54, -54, -54, -54 };
            m_cdma2kParams.OffsetLimitRelStopMS = new double[] { -42, -54, -54, -54, -54, -54 };
            m_cdma2kParams.OffsetLimitRelStopAutoMS = new bool[] { true, true, true, true, true, false };
            // The mask differs by entry: AbsAndRel on the two enabled offsets, Rel at entry 2, and
            // Abs at entries 3 to 5.
            m_cdma2kParams.OffsetLimitFailMaskMS = new Enum[] { FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.Rel, FailMask.Abs, FailMask.Abs, FailMask.Abs };
        }
        /// <summary>
        /// Fills m_cdma1xEVDOParams once. Its BTS enable flags, frequency ranges, limits and fail
        /// masks match the cdma2000 set value for value, but they are built as separate arrays, so
        /// editing one standard leaves the other untouched.
        /// </summary>
        private static void InitializeStandardCdma1xEvdo()
        {
            if (m_cdma1xEVDOParams != null) return; //this is only for cdma1xEvdo std, should only once

            m_cdma1xEVDOParams = new RadioStdDependentParams();

            m_cdma1xEVDOParams.MeasType = RefType.ChannelPower;
            m_cdma1xEVDOParams.ChanIntegBW = new double[] { 1.23e+006, 1.23e+006 };
            m_cdma1xEVDOParams.ChanSpan = new double[] { 1.25e+006, 1.25e+006 };
            m_cdma1xEVDOParams.ChanSweepTime = new double[] { 0.001674, 0.001674 };
            m_cdma1xEVDOParams.ChanSweepTimeAuto = new bool[] { true, true };
            m_cdma1xEVDOParams.ChanResolutionBW = new double[] { 30000, 30000 };
            m_cdma1xEVDOParams.ChanResolutionBWAuto = new bool[] { false, false };
            m_cdma1xEVDOParams.ChanVideoBW = new double[] { 300000, 300000 };
            m_cdma1xEVDOParams.ChanVideoBWAuto = new bool[] { true, true };
            // Channel VBW 300000 is RBW 30000 × 10, matching the ratio.
            m_cdma1xEVDOParams.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_cdma1xEVDOParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_cdma1xEVDOParams.RrcFilter = false;
            m_cdma1xEVDOParams.FilterAlpha = 0.22;
            m_cdma1xEVDOParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_cdma1xEVDOParams.ViewNumSelection = 1;
            m_cdma1xEVDOParams.ChannelDetector = DetectorMode.PosPeak;

            m_cdma1xEVDOParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_cdma1xEVDOParams.OffsetDetector = DetectorMode.RMS;

            m_cdma1xEVDOParams.OffsetStartFrequencyBTS = new double[] { 750000, 780000, 1980000, 3250000, 7000000, 7000000 };
            m_cdma1xEVDOParams.OffsetStopFrequencyBTS = new double[] { 780000, 1980000, 4000000, 4000000, 12000000, 12000000 };

            m_cdma1xEVDOParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.00124, 0.00208, 0.01802093333, 0.001, 0.001 };
            m_cdma1xEVDOParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_cdma1xEVDOParams.OffsetResolutionBWBTS = new double[] { 30000, 30000, 30000, 6250, 1000000, 1000000 };
            m_cdma1xEVDOParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            // VBW is RBW × 10 at every BTS index: 30000 gives 300000, 6250 gives 62500, and
            // 1000000 gives 10000000.
            m_cdma1xEVDOParams.OffsetVideoBWBTS = new double[] { 300000, 300000, 300000, 62500, 10000000, 10000000 };
            m_cdma1xEVDOParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_cdma1xEVDOParams.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            m_cdma1xEVDOParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };

            m_cdma1xEVDOParams.OffsetLimitAbsStartBTS = new double[] { -27, -27, -27, -46, -13, -13 };
            m_cdma1xEVDOParams.OffsetLimitAbsStopBTS = new double[] { -27, -27, -27, -46, -13, -13 };
            m_cdma1xEVDOParams.OffsetLimitAbsStopAutoBTS = new bool[] { true, true, true, true, true, false };
            m_cdma1xEVDOParams.OffsetLimitRelStartBTS = new double[] { -45, -45, -55, -55, -55, -55 };
            m_cdma1xEVDOParams.OffsetLimitRelStopBTS = new double[] { -45, -45, -55, -55, -55, -55 };
            m_cdma1xEVDOParams.OffsetLimitRelStopAutoBTS = new bool[] { true, true, true, true, true, false };
            m_cdma1xEVDOParams.OffsetLimitFailMaskBTS = new Enum[] { FailMask.Abs, FailMask.Abs, FailMask.Abs, FailMask.Rel, FailMask.Abs, FailMask.Abs };

            // The disabled MS entries 2 to 5 copy entry 1's 1980000 to 4000000 range, along with
            // its 0.00208 sweep time below.
            m_cdma1xEVDOParams.OffsetStateMS = new bool[] { true, true, false, false, false, false };
            m_cdma1xEVDOParams.OffsetStartFrequencyMS = new double[] { 885000, 1980000, 1980000, 1980000, 1980000, 1980000 };
            m_cdma1xEVDOParams.OffsetStopFrequencyMS = new double[] { 1980000, 4000000, 4000000, 4000000, 4000000, 4000000 };

            m_cdma1xEVDOParams.OffsetSweepTimeMS = new double[] { 0.001133333333, 0.00208, 0.00208, 0.00208, 0.00208, 0.00208 };
            // As in the cdma2000 set, this shares the BTS array by reference. The ratio assigned
            // below is shared the same way, giving an MS ratio of 10, which VBW 300000 over RBW
            // 30000 matches.
            m_cdma1xEVDOParams.OffsetSweepTimeAutoMS = m_cdma1xEVDOParams.OffsetSweepTimeAutoBTS;
            m_cdma1xEVDOParams.OffsetResolutionBWMS = new double[] { 30000, 30000, 30000, 30000, 30000, 30000 };
            m_cdma1xEVDOParams.OffsetResolutionBWAutoMS = new bool[] { false, false, false, false, false, false };
            m_cdma1xEVDOParams.OffsetVideoBWMS = new double[] { 300000, 300000, 300000, 300000, 300000, 300000 };
            m_cdma1xEVDOParams.OffsetVideoBWAutoMS = m_cdma1xEVDOParams.OffsetVideoBWAutoBTS;
            m_cdma1xEVDOParams.OffsetVbwRbwRatioMS = m_cdma1xEVDOParams.OffsetVbwRbwRatioBTS;
            m_cdma1xEVDOParams.OffsetMeasBWMS = new int[] { 1, 1, 1, 1, 1, 1 };

            // MS absolute limits are the single value -70.13 at every index, so start equals stop
            // throughout.
            m_cdma1xEVDOParams.OffsetLimitAbsStartMS = new double[] { -70.13, -70.13, -70.13, -70.13, -70.13, -70.13 };
            m_cdma1xEVDOParams.OffsetLimitAbsStopMS = new double[] { -70.13, -70.13, -70.13, -70.13, -70.13, -70.13 };
            m_cdma1xEVDOParams.OffsetLimitAbsStopAutoMS = new bool[] { true, true, true, true, true, false };
            m_cdma1xEVDOParams.OffsetLimitRelStartMS = new double[] { -42, -54, -54, -54, -54, -54 };
            m_cdma1xEVDOParams.OffsetLimitRelStopMS = new double[] { -42, -54, -54, -54, -54, -54 };
            m_cdma1xEVDOParams.OffsetLimitRelStopAutoMS = new bool[] { true, true, true, true, true, false };
            // Entry 3 is the one AbsOrRel entry, and it is disabled, as are entries 2, 4 and 5.
            m_cdma1xEVDOParams.OffsetLimitFailMaskMS = new Enum[] { FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsAndRel, FailMask.AbsOrRel, FailMask.AbsAndRel, FailMask.AbsAndRel };
            // Set last here, whereas the cdma2000 method sets it next to the BTS limits; the order
            // of these assignments does not change the result.
            m_cdma1xEVDOParams.OffsetFreqDefineArray = new Enum[] { OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop, OffsetFreqDefineType.StartStop };

        }
    }
}
