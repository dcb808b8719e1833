/*
 * Builds twelve DVB-TH spectrum-measurement parameter sets and stores them in static fields of the
 * partial class. The one method checks a single field, allocates all twelve objects, then fills
 * each block in turn. Each block holds two-entry channel arrays (span, integration, resolution and
 * video bandwidths), detector modes and a six-entry table of offset segments with frequency
 * ranges, filter settings, limits and fail masks. Eight sets cover 8 and 7 MHz channels split by
 * power level and critical or non-critical; four cover 5, 6, 1.7 and 10 MHz. In the eight split
 * sets the MS properties are assigned by reading back the BTS properties, so each BTS assignment
 * must come first.
 */
using System;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
    /// **********************************  DVB-TH  **********************************
    private static void InitializeStandardDigitalVideo()
    {
        // The guard tests only the first of the twelve fields. All twelve are allocated straight
        // after it, before any property is filled, so any later call finds this field non-null and
        // returns at once. Values that other code changed on these objects after the first call
        // are then kept, not reset to the literals below.
        if(m_dvbthBigPwrCriticalBw8MhzParams!=null)
            return;  // already initialized

        // All twelve objects are created here, ahead of the blocks that fill them. Each block
        // dereferences its field without a null check, so moving an assignment above its
        // allocation would throw a NullReferenceException.
        m_dvbthBigPwrCriticalBw8MhzParams = new RadioStdDependentParams();
        m_dvbthSmallPwrCriticalBw8MhzParams = new RadioStdDependentParams();
        m_dvbthBigPwrCriticalBw7MhzParams = new RadioStdDependentParams();
        m_dvbthSmallPwrCriticalBw7MhzParams = new RadioStdDependentParams();
        // The four non-critical sets below differ from their critical counterparts only in some
        // limit values and, for 7 MHz, the stop of the last enabled offset segment. Channel
        // settings and detectors are the same.
        m_dvbthBigPwrNonCriticalBw8MhzParams = new RadioStdDependentParams();
        m_dvbthSmallPwrNonCriticalBw8MhzParams = new RadioStdDependentParams();
        m_dvbthBigPwrNonCriticalBw7MhzParams = new RadioStdDependentParams();
        m_dvbthSmallPwrNonCriticalBw7MhzParams = new RadioStdDependentParams();
        // The last four objects are keyed only by channel bandwidth (5, 6, 1.7 and 10 MHz). Their
        // blocks have no power or critical split, and they assign BTS offset properties only,
        // never the MS ones.
        m_dvbthBw5MHzParams = new RadioStdDependentParams();
        m_dvbthBw6MHzParams = new RadioStdDependentParams();
        m_dvbthBw1_7MHzParams = new RadioStdDependentParams();
        m_dvbthBw10MHzParams = new RadioStdDependentParams();

/********************** DVT-TH, (big power, critical, bw = 8MHz ****************************/

        m_dvbthBigPwrCriticalBw8MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // Every Chan array in this method has two entries, and in every block both entries hold
        // the same value. The integration bandwidth 7.61e6 is about 95% of the 8 MHz in the
        // section title. It sits inside the 10.00e6 span, leaving (10.00e6 - 7.61e6) / 2 = 1.195e6
        // on each side.
        m_dvbthBigPwrCriticalBw8MhzParams.ChanIntegBW                   = new double[2] {7.61e6, 7.61e6};
        m_dvbthBigPwrCriticalBw8MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        // Only the auto flag is set here. ChanSweepTime itself is left unassigned in every block
        // except the small-power non-critical 8 MHz one.
        m_dvbthBigPwrCriticalBw8MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthBigPwrCriticalBw8MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        // A bool array created without an initializer holds false in each slot, so
        // resolution-bandwidth auto is off on both entries. The sweep-time and video-bandwidth
        // auto flags around it are explicitly true.
        m_dvbthBigPwrCriticalBw8MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthBigPwrCriticalBw8MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthBigPwrCriticalBw8MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        // The ratio matches the two bandwidths above: 39000 / 3900 = 10. All twelve sets use these
        // same three values for the channel and again for each offset entry, so changing one of
        // them alone breaks that agreement.
        m_dvbthBigPwrCriticalBw8MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthBigPwrCriticalBw8MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        // FilterAlpha 0.22 is stored even though RrcFilter is false. All twelve sets carry the
        // same pair.
        m_dvbthBigPwrCriticalBw8MhzParams.RrcFilter                     = false;
        m_dvbthBigPwrCriticalBw8MhzParams.FilterAlpha                   = 0.22;
        // Every set in this method uses AbsPwrFreq with view number 1, as it does Ref3_AlignTx for
        // MeasType.
        m_dvbthBigPwrCriticalBw8MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBigPwrCriticalBw8MhzParams.ViewNumSelection              = 1;

        // The channel is read with the Sample detector and the offset segments with RmsNormal. All
        // twelve sets use this same pair.
        m_dvbthBigPwrCriticalBw8MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // The offset tables have six entries, and entry i of every Offset array describes the same
        // segment. All four 8 MHz sets enable only the first three. Entries 3 to 5 are off but
        // still hold 6.00e6 to 12.00e6 and limit values, so every array keeps length six.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, false, false, false};
        // The enabled segments are contiguous: 3.810e6 to 4.200e6, 4.200e6 to 6.000e6, then 6.00e6
        // to 12.00e6. Each stop equals the next start, so moving one boundary means changing the
        // matching start or stop in the neighbouring entry.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStartFrequencyBTS       = new double[] {3.810e6, 4.200e6, 6.00e6, 6.00e6, 6.00e6, 6.00e6};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStopFrequencyBTS        = new double[] {4.200e6, 6.000e6, 12.00e6, 12.00e6, 12.00e6, 12.00e6};
        // OffsetSweepTimeBTS itself is not assigned in this block; only the six auto flags are,
        // all true.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        // new bool[6] yields six false values, so resolution-bandwidth auto is off for every
        // offset entry while video-bandwidth auto is on.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        // Each of the six entries gets 1. The same table appears in all twelve sets.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // Absolute limits chain across the enabled segments. Entry 0 stays at -14.0, entry 1 runs
        // from -14.0 to -26.0, and entry 2 stays at -26.0, so each start equals the previous stop.
        // The -13.0 values belong to the disabled entries 3 to 5.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStartBTS        = new double[] {-14.0, -14.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopBTS         = new double[] {-14.0, -26.0, -26.0, -13.0, -13.0, -13.0};
        // The flag is true exactly where the absolute start equals the stop. Entry 1 is the only
        // sloped one (-14.0 to -26.0), and it is the only false. All four big-power sets use this
        // pattern.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[]   {true, false, true, true, true, true};
        // Relative limits fall from -32.8 through -83.0, -95.0 and -120.0 to -126.0, each stop
        // equal to the next start. By index, the pair -83.0/-95.0 goes with the 4.200e6 to 6.000e6
        // segment.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStartBTS        = new double[] {-32.8, -83.0, -95.0, -120.0, -126.0, -126.0};
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopBTS         = new double[] {-83.0, -95.0, -120.0, -126.0, -126.0, -126.0};
        // All six relative stop-auto flags are false, including entries 4 and 5 whose start and
        // stop are both -126.0. This differs from the absolute flags just above.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS     = new bool[6];

        // From here each MS property is assigned by reading the BTS property just set, so the MS
        // side of this set matches the BTS side. These lines must stay after the BTS assignments.
        // Giving MS its own values means replacing the matching line here instead of adding one
        // above.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStateMS                 = m_dvbthBigPwrCriticalBw8MhzParams.OffsetStateBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStartFrequencyMS        = m_dvbthBigPwrCriticalBw8MhzParams.OffsetStartFrequencyBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetStopFrequencyMS         = m_dvbthBigPwrCriticalBw8MhzParams.OffsetStopFrequencyBTS;
        // OffsetSweepTimeBTS was never assigned in this block, so this reads and passes on
        // whatever that property holds on a freshly constructed object.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetSweepTimeMS             = m_dvbthBigPwrCriticalBw8MhzParams.OffsetSweepTimeBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetSweepTimeAutoMS         = m_dvbthBigPwrCriticalBw8MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWMS          = m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWAutoMS      = m_dvbthBigPwrCriticalBw8MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWMS               = m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWAutoMS           = m_dvbthBigPwrCriticalBw8MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetVbwRbwRatioMS           = m_dvbthBigPwrCriticalBw8MhzParams.OffsetVbwRbwRatioBTS;
        // The mirrored table covers the same fields as the BTS one except the fail mask, which is
        // assigned from BTS right after it is set, below.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetMeasBWMS                = m_dvbthBigPwrCriticalBw8MhzParams.OffsetMeasBWBTS;

        // The six limit arrays and their two auto-flag arrays are mirrored the same way, so MS is
        // judged against the same -14.0/-26.0 absolute and -32.8 to -126.0 relative chain.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStartMS         = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopMS          = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStartMS         = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStartBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopMS          = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopBTS;
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS;

        // The array is typed Enum[] and holds FailMask.Normal for each entry. The four big-power
        // sets and the four bandwidth-only sets use Normal. The four small-power sets use
        // PassOnly.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};
        // The MS mask is read back from BTS as with the other offset fields, so it must stay below
        // the BTS assignment.
        m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitFailMaskMS         = m_dvbthBigPwrCriticalBw8MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (small power, critical, bw = 8MHz ****************************/

        m_dvbthSmallPwrCriticalBw8MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // The small-power critical 8 MHz set has the same channel settings as the big-power one
        // above. It differs in the first offset start and in its limits and fail mask.
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanIntegBW                   = new double[2] {7.61e6, 7.61e6};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthSmallPwrCriticalBw8MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthSmallPwrCriticalBw8MhzParams.RrcFilter                     = false;
        m_dvbthSmallPwrCriticalBw8MhzParams.FilterAlpha                   = 0.22;
        m_dvbthSmallPwrCriticalBw8MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthSmallPwrCriticalBw8MhzParams.ViewNumSelection              = 1;

        m_dvbthSmallPwrCriticalBw8MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // As in every 8 MHz set, only the first three segments are enabled.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, false, false, false};
        // The first segment starts at 3.90e6, not the 3.810e6 used by the other three 8 MHz sets.
        // It is therefore 0.30e6 wide instead of 0.39e6; the later boundaries are unchanged.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStartFrequencyBTS       = new double[] {3.90e6, 4.20e6, 6.00e6, 6.00e6, 6.00e6, 6.00e6};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStopFrequencyBTS        = new double[] {4.20e6, 6.00e6, 12.00e6, 12.00e6, 12.00e6, 12.00e6};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        // The filter and measurement-bandwidth table matches the big-power block entry for entry.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // Absolute limits start at +11.2 and fall to -39.0, -51.0, -76.0 and -82.0, each stop
        // equal to the next start. Only entries 0 to 2 are enabled, so the enabled chain ends at
        // -76.0.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStartBTS        = new double[] {11.2, -39.0, -51.0, -76.0, -82.0, -82.0};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopBTS         = new double[] {-39.0, -51.0, -76.0, -82.0, -82.0, -82.0};
        // In all four small-power sets the absolute stop-auto flags are all false, even for
        // entries 4 and 5 where start and stop are both -82.0.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[6];
        // Relative limits are a flat -30.0 for every entry, and the relative stop-auto flags are
        // all true. In the big-power sets it is the other way round: relative values are sloped
        // and those flags are false.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStartBTS        = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopBTS         = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS     = new bool[]   {true, true, true, true, true, true};

        // The MS mirroring follows the same order rule as in the big-power block; each line reads
        // a BTS value already set above.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStateMS                 = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStateBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStartFrequencyMS        = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStartFrequencyBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStopFrequencyMS         = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetStopFrequencyBTS;
        // OffsetSweepTimeBTS was not assigned in this block either, so the MS sweep time gets the
        // property's value on a new object.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetSweepTimeMS             = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetSweepTimeBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetSweepTimeAutoMS         = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWMS          = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWAutoMS      = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWMS               = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWAutoMS           = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVbwRbwRatioMS           = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetMeasBWMS                = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetMeasBWBTS;

        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStartMS         = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopMS          = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStartMS         = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStartBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopMS          = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopBTS;
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS;

        // PassOnly fills all six entries, as in every small-power set.
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly};
        m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitFailMaskMS         = m_dvbthSmallPwrCriticalBw8MhzParams.OffsetLimitFailMaskBTS;


/********************** DVT-TH, (big power, critical, bw = 7MHz ****************************/

        m_dvbthBigPwrCriticalBw7MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // For the big-power critical 7 MHz set, 6.66e6 is about 95% of 7 MHz. The span stays at
        // 10.00e6, as in the 8 MHz sets, which leaves (10.00e6 - 6.66e6) / 2 = 1.67e6 on each
        // side.
        m_dvbthBigPwrCriticalBw7MhzParams.ChanIntegBW                   = new double[2] {6.66e6, 6.66e6};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthBigPwrCriticalBw7MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthBigPwrCriticalBw7MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthBigPwrCriticalBw7MhzParams.RrcFilter                     = false;
        m_dvbthBigPwrCriticalBw7MhzParams.FilterAlpha                   = 0.22;
        m_dvbthBigPwrCriticalBw7MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBigPwrCriticalBw7MhzParams.ViewNumSelection              = 1;

        m_dvbthBigPwrCriticalBw7MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // Four segments are enabled here, against three in the 8 MHz sets. All 7 MHz sets and all
        // bandwidth-only sets do the same.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, true, false, false};
        // The enabled segments run 3.400e6 to 3.700e6, 3.70e6 to 5.25e6, 5.250e6 to 10.50e6 and
        // 10.50e6 to 11.752e6, each stop equal to the next start. Entries 4 and 5 keep 6.00e6 to
        // 12.00e6, which overlaps that range, but they are switched off.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStartFrequencyBTS       = new double[] {3.400e6, 3.70e6, 5.250e6, 10.50e6, 6.00e6, 6.00e6};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStopFrequencyBTS        = new double[] {3.700e6, 5.25e6, 10.50e6, 11.752e6, 12.00e6, 12.00e6};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        // The resolution, video and ratio values repeat the 8 MHz tables exactly; only frequencies
        // and some limits change between bandwidths.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // The absolute limits equal those of the 8 MHz big-power sets. With entry 3 now enabled,
        // the flat -13.0 in that entry applies to the 10.50e6 to 11.752e6 segment.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStartBTS        = new double[] {-14.0, -14.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopBTS         = new double[] {-14.0, -26.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[]   {true, false, true, true, true, true};
        // The relative chain starts at -32.2 here, against -32.8 in the 8 MHz big-power sets. It
        // then follows -83.0, -95.0, -120.0 and reaches -126.0 at the stop of entry 3, the last
        // enabled segment.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStartBTS        = new double[] {-32.2, -83.0, -95.0, -120.0, -126.0, -126.0};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopBTS         = new double[] {-83.0, -95.0, -120.0, -126.0, -126.0, -126.0};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS     = new bool[6];

        // MS mirrors BTS here as in the 8 MHz blocks, so the four enabled 7 MHz segments apply to
        // MS as well.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStateMS                 = m_dvbthBigPwrCriticalBw7MhzParams.OffsetStateBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStartFrequencyMS        = m_dvbthBigPwrCriticalBw7MhzParams.OffsetStartFrequencyBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetStopFrequencyMS         = m_dvbthBigPwrCriticalBw7MhzParams.OffsetStopFrequencyBTS;
        // OffsetSweepTimeBTS is not set in this block, so this line again passes on the property's
        // initial value.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetSweepTimeMS             = m_dvbthBigPwrCriticalBw7MhzParams.OffsetSweepTimeBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetSweepTimeAutoMS         = m_dvbthBigPwrCriticalBw7MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWMS          = m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWAutoMS      = m_dvbthBigPwrCriticalBw7MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWMS               = m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWAutoMS           = m_dvbthBigPwrCriticalBw7MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetVbwRbwRatioMS           = m_dvbthBigPwrCriticalBw7MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetMeasBWMS                = m_dvbthBigPwrCriticalBw7MhzParams.OffsetMeasBWBTS;

        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStartMS         = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopMS          = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStartMS         = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStartBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopMS          = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopBTS;
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS;

        // Normal for all six entries, matching the other big-power sets.
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};
        m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitFailMaskMS         = m_dvbthBigPwrCriticalBw7MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (small power, critical, bw = 7MHz ****************************/

        m_dvbthSmallPwrCriticalBw7MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // For the small-power critical 7 MHz set, the channel settings match the big-power 7 MHz
        // set.
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanIntegBW                   = new double[2] {6.66e6, 6.66e6};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthSmallPwrCriticalBw7MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthSmallPwrCriticalBw7MhzParams.RrcFilter                     = false;
        m_dvbthSmallPwrCriticalBw7MhzParams.FilterAlpha                   = 0.22;
        m_dvbthSmallPwrCriticalBw7MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthSmallPwrCriticalBw7MhzParams.ViewNumSelection              = 1;

        m_dvbthSmallPwrCriticalBw7MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // Four enabled segments, the same as the big-power 7 MHz set.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, true, false, false};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStartFrequencyBTS       = new double[] {3.4e6, 3.7e6, 5.25e6, 10.5e6, 6.00e6, 6.00e6};
        // The fourth segment stops at 11.75e6, while the big-power critical 7 MHz set uses
        // 11.752e6. The other boundaries are the same.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStopFrequencyBTS        = new double[] {3.7e6, 5.25e6, 10.5e6, 11.75e6, 12.00e6, 12.00e6};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // The absolute chain starts at +11.8, 0.6 above the +11.2 of the 8 MHz small-power sets.
        // It then falls through -39.0, -51.0 and -76.0 to -82.0, so with four segments enabled the
        // chain reaches -82.0 at the stop of entry 3.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStartBTS        = new double[] {11.8, -39.0, -51.0, -76.0, -82.0, -82.0};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopBTS         = new double[] {-39.0, -51.0, -76.0, -82.0, -82.0, -82.0};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[6];
        // Relative limits are a flat -30.0 with all stop-auto flags true, identical to the
        // small-power 8 MHz sets.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStartBTS        = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopBTS         = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS     = new bool[]   {true, true, true, true, true, true};

        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStateMS                 = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStateBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStartFrequencyMS        = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStartFrequencyBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStopFrequencyMS         = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetStopFrequencyBTS;
        // The sweep-time mirror reads an OffsetSweepTimeBTS that this block never assigned.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetSweepTimeMS             = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetSweepTimeBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetSweepTimeAutoMS         = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWMS          = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWAutoMS      = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWMS               = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWAutoMS           = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVbwRbwRatioMS           = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetMeasBWMS                = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetMeasBWBTS;

        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStartMS         = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopMS          = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStartMS         = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStartBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopMS          = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopBTS;
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS;

        // PassOnly for all six entries, as in every small-power set.
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly};
        m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitFailMaskMS         = m_dvbthSmallPwrCriticalBw7MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (big power, non-critical, bw = 8MHz ****************************/

        m_dvbthBigPwrNonCriticalBw8MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // The big-power non-critical 8 MHz set repeats the critical set's channel settings,
        // frequencies and absolute limits; only its relative limits differ.
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanIntegBW                   = new double[2] {7.61e6, 7.61e6};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthBigPwrNonCriticalBw8MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthBigPwrNonCriticalBw8MhzParams.RrcFilter                     = false;
        m_dvbthBigPwrNonCriticalBw8MhzParams.FilterAlpha                   = 0.22;
        m_dvbthBigPwrNonCriticalBw8MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBigPwrNonCriticalBw8MhzParams.ViewNumSelection              = 1;

        m_dvbthBigPwrNonCriticalBw8MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // The segments and their enabled states match the big-power critical 8 MHz set.
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, false, false, false};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStartFrequencyBTS       = new double[] {3.810e6, 4.200e6, 6.00e6, 6.00e6, 6.00e6, 6.00e6};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStopFrequencyBTS        = new double[] {4.200e6, 6.000e6, 12.00e6, 12.00e6, 12.00e6, 12.00e6};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartBTS        = new double[] {-14.0, -14.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopBTS         = new double[] {-14.0, -26.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[]   {true, false, true, true, true, true};
        // The relative chain is -32.8, -73.0, -85.0, -110.0, -126.0. The middle values are 10.0
        // above the critical set's -83.0, -95.0, -120.0, while the first start and the -126.0 end
        // are unchanged. The first segment therefore drops by 40.2 instead of 50.2.
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStartBTS        = new double[] {-32.8, -73.0, -85.0, -110.0, -126.0, -126.0};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopBTS         = new double[] {-73.0, -85.0, -110.0, -126.0, -126.0, -126.0};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS     = new bool[6];

        // MS mirrors BTS as in the other split blocks, so the non-critical relative limits apply
        // to MS too.
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStateMS                 = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStateBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStartFrequencyMS        = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStartFrequencyBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStopFrequencyMS         = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetStopFrequencyBTS;
        // As in the blocks above, OffsetSweepTimeBTS is unassigned here, so MS receives the
        // property's initial value.
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetSweepTimeMS             = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetSweepTimeBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoMS         = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWMS          = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoMS      = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWMS               = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoMS           = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioMS           = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetMeasBWMS                = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetMeasBWBTS;

        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartMS         = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopMS          = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStartMS         = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStartBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopMS          = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopBTS;
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS;

        // Normal for all six entries, matching the other big-power sets.
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};
        m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskMS         = m_dvbthBigPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (small power, non-critical, bw = 8MHz ****************************/

        m_dvbthSmallPwrNonCriticalBw8MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // The small-power non-critical 8 MHz set is the only one of the twelve that gives explicit
        // channel and offset sweep times.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanIntegBW                   = new double[2] {7.61e6, 7.61e6};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        // Both channel entries get 0.7834087333 while ChanSweepTimeAuto on the next line stays
        // true for both.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanSweepTime                 = new double[2] {0.7834087333, 0.7834087333};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthSmallPwrNonCriticalBw8MhzParams.RrcFilter                     = false;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.FilterAlpha                   = 0.22;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.ViewNumSelection              = 1;

        m_dvbthSmallPwrNonCriticalBw8MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, false, false, false};
        // The first segment starts at 3.810e6 here, like the big-power sets, rather than the
        // 3.90e6 of the small-power critical 8 MHz set.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStartFrequencyBTS       = new double[] {3.810e6, 4.200e6, 6.00e6, 6.00e6, 6.00e6, 6.00e6};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStopFrequencyBTS        = new double[] {4.200e6, 6.000e6, 12.00e6, 12.00e6, 12.00e6, 12.00e6};
        // There is one sweep time per offset entry; the three disabled entries get 0.001. This is
        // the only block that sets OffsetSweepTimeBTS, so its OffsetSweepTimeMS mirror line is the
        // only one that copies values set in this method.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeBTS            = new double[] {0.17266666667, 0.1092832, 0.3641116667, 0.001, 0.001, 0.001};
        // The auto flags are still true for all six entries, alongside the explicit times above.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // The absolute chain is +11.2, -29.0, -41.0, -66.0, -82.0. The middle values are 10.0
        // above the critical set's -39.0, -51.0, -76.0, while the start and the -82.0 end are the
        // same.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartBTS        = new double[] {11.2, -29.0, -41.0, -66.0, -82.0, -82.0};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopBTS         = new double[] {-29.0, -41.0, -66.0, -82.0, -82.0, -82.0};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[6];
        // The relative limits stay at a flat -30.0 with auto flags true; the non-critical
        // difference is carried by the absolute values only.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStartBTS        = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopBTS         = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS     = new bool[]   {true, true, true, true, true, true};

        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStateMS                 = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStateBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStartFrequencyMS        = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStartFrequencyBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStopFrequencyMS         = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetStopFrequencyBTS;
        // Here OffsetSweepTimeBTS was set in this block, so MS receives the six explicit times,
        // 0.17266666667 first and 0.001 for the disabled entries.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeMS             = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoMS         = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWMS          = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoMS      = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWMS               = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoMS           = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioMS           = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetMeasBWMS                = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetMeasBWBTS;
        
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartMS         = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopMS          = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStartMS         = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStartBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopMS          = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopBTS;
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitRelStopAutoBTS;

        // PassOnly for all six entries, as in every small-power set.
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskBTS         = new Enum[] {FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly};
        m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskMS          = m_dvbthSmallPwrNonCriticalBw8MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (big power, non-critical, bw = 7MHz ****************************/

        m_dvbthBigPwrNonCriticalBw7MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // For the big-power non-critical 7 MHz set, channel settings match the other 7 MHz sets:
        // 6.66e6 integration in a 10.00e6 span.
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanIntegBW                   = new double[2] {6.66e6, 6.66e6};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthBigPwrNonCriticalBw7MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthBigPwrNonCriticalBw7MhzParams.RrcFilter                     = false;
        m_dvbthBigPwrNonCriticalBw7MhzParams.FilterAlpha                   = 0.22;
        m_dvbthBigPwrNonCriticalBw7MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBigPwrNonCriticalBw7MhzParams.ViewNumSelection              = 1;

        m_dvbthBigPwrNonCriticalBw7MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        // Four enabled segments, as in every 7 MHz set.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, true, false, false};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStartFrequencyBTS       = new double[] {3.400e6, 3.70e6, 5.250e6, 10.50e6, 6.00e6, 6.00e6};
        // The fourth segment stops at 13.85e6 instead of 11.752e6. It is therefore 10.50e6 to
        // 13.85e6, 3.35e6 wide, against 1.252e6 in the big-power critical 7 MHz set. The other
        // boundaries are unchanged.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStopFrequencyBTS        = new double[] {3.700e6, 5.25e6, 10.50e6, 13.85e6, 12.00e6, 12.00e6};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // The absolute limits equal those of the other big-power sets, with the same true/false
        // auto-flag pattern below.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartBTS        = new double[] {-14.0, -14.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopBTS         = new double[] {-14.0, -26.0, -26.0, -13.0, -13.0, -13.0};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[]   {true, false, true, true, true, true};
        // The relative chain is -32.2, -73.0, -85.0, -110.0, -126.0: the 7 MHz start value with
        // the non-critical middle values, each 10.0 above the critical 7 MHz set.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStartBTS        = new double[] {-32.2, -73.0, -85.0, -110.0, -126.0, -126.0};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopBTS         = new double[] {-73.0, -85.0, -110.0, -126.0, -126.0, -126.0};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS     = new bool[6];

        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStateMS                 = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStateBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStartFrequencyMS        = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStartFrequencyBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStopFrequencyMS         = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetStopFrequencyBTS;
        // OffsetSweepTimeBTS is unassigned here, so the MS sweep time is the property's initial
        // value.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetSweepTimeMS             = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetSweepTimeBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoMS         = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWMS          = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoMS      = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWMS               = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoMS           = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioMS           = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetMeasBWMS                = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetMeasBWBTS;

        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartMS         = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopMS          = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStartMS         = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStartBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopMS          = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopBTS;
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS;

        // Normal for all six entries, matching the other big-power sets.
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskBTS        = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};
        m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskMS         = m_dvbthBigPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, (small power, non-critical, bw = 7MHz ****************************/

        m_dvbthSmallPwrNonCriticalBw7MhzParams.MeasType                      = RefType.Ref3_AlignTx;
        // For the small-power non-critical 7 MHz set, channel settings match every other 7 MHz
        // set.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanIntegBW                   = new double[2] {6.66e6, 6.66e6};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanSpan                      = new double[2] {10.00e6,10.00e6};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanSweepTimeAuto             = new bool[2]   {true, true};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanResolutionBW              = new double[2] {3900, 3900};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanResolutionBWAuto          = new bool[2];
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanVideoBW                   = new double[2] {39000, 39000};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanVideoBWAuto               = new bool[2]   {true, true};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanVbwRbwRatio               = new double[2] {10, 10};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChanVbwRbwRatioAuto           = new bool[2];
        m_dvbthSmallPwrNonCriticalBw7MhzParams.RrcFilter                     = false;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.FilterAlpha                   = 0.22;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.ViewNumSelection              = 1;

        m_dvbthSmallPwrNonCriticalBw7MhzParams.ChannelDetector               = DetectorMode.Sample;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetDetector                = DetectorMode.RmsNormal;

        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStateBTS                = new bool[]   {true, true, true, true, false, false};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStartFrequencyBTS       = new double[] {3.4e6, 3.7e6, 5.25e6, 10.5e6, 6.00e6, 6.00e6};
        // As in the big-power non-critical 7 MHz set, the fourth segment ends at 13.85e6. The
        // small-power critical 7 MHz set ends it at 11.75e6.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStopFrequencyBTS        = new double[] {3.7e6, 5.25e6, 10.5e6, 13.85e6, 12.00e6, 12.00e6};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoBTS        = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWBTS         = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoBTS     = new bool[6];
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWBTS              = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoBTS          = new bool[]   {true, true, true, true, true, true};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioBTS          = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetMeasBWBTS               = new int[]    {1, 1, 1, 1, 1, 1};

        // The absolute chain is +11.8, -29.0, -41.0, -66.0, -82.0: the 7 MHz start value with the
        // non-critical middle values.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartBTS        = new double[] {11.8, -29.0, -41.0, -66.0, -82.0, -82.0};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopBTS         = new double[] {-29.0, -41.0, -66.0, -82.0, -82.0, -82.0};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS     = new bool[6];
        // The relative limits are again a flat -30.0 with all stop-auto flags true.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStartBTS        = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopBTS         = new double[] {-30.0, -30.0, -30.0, -30.0, -30.0, -30.0};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS     = new bool[]   {true, true, true, true, true, true};

        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStateMS                 = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStateBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStartFrequencyMS        = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStartFrequencyBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStopFrequencyMS         = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetStopFrequencyBTS;
        // OffsetSweepTimeBTS is not set in this block, so MS gets the property's initial sweep
        // time.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetSweepTimeMS             = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetSweepTimeBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoMS         = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetSweepTimeAutoBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWMS          = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoMS      = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetResolutionBWAutoBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWMS               = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoMS           = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVideoBWAutoBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioMS           = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetVbwRbwRatioBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetMeasBWMS                = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetMeasBWBTS;

        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartMS         = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStartBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopMS          = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoMS      = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitAbsStopAutoBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStartMS         = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStartBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopMS          = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopBTS;
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoMS      = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitRelStopAutoBTS;

        // PassOnly for all six entries; this is the last of the four small-power sets.
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskBTS         = new Enum[] {FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly, FailMask.PassOnly};
        m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskMS          = m_dvbthSmallPwrNonCriticalBw7MhzParams.OffsetLimitFailMaskBTS;

/********************** DVT-TH, bw = 5MHz  ****************************/

        m_dvbthBw5MHzParams.MeasType                             = RefType.Ref3_AlignTx;
        // For the 5 MHz set, 4.75e6 is 95% of 5 MHz. The span narrows to 7.00e6, leaving (7.00e6 -
        // 4.75e6) / 2 = 1.125e6 on each side.
        m_dvbthBw5MHzParams.ChanIntegBW                          = new double[2] {4.75e6, 4.75e6};
        m_dvbthBw5MHzParams.ChanSpan                             = new double[2] {7.00e6,7.00e6};
        m_dvbthBw5MHzParams.ChanSweepTimeAuto                    = new bool[2]   {true, true};
        m_dvbthBw5MHzParams.ChanResolutionBW                     = new double[2] {3900, 3900};
        m_dvbthBw5MHzParams.ChanResolutionBWAuto                 = new bool[2];
        m_dvbthBw5MHzParams.ChanVideoBW                          = new double[2] {39000, 39000};
        m_dvbthBw5MHzParams.ChanVideoBWAuto                      = new bool[2]   {true, true};
        m_dvbthBw5MHzParams.ChanVbwRbwRatio                      = new double[2] {10, 10};
        m_dvbthBw5MHzParams.ChanVbwRbwRatioAuto                  = new bool[2];
        m_dvbthBw5MHzParams.RrcFilter                            = false;
        m_dvbthBw5MHzParams.FilterAlpha                          = 0.22;
        m_dvbthBw5MHzParams.ViewSelection                        = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBw5MHzParams.ViewNumSelection                     = 1; 

        m_dvbthBw5MHzParams.ChannelDetector                      = DetectorMode.Sample;
        m_dvbthBw5MHzParams.OffsetDetector                       = DetectorMode.RmsNormal;

        // Four segments are enabled. The frequencies below are the same as in the small-power
        // critical 7 MHz set, and the 6, 1.7 and 10 MHz sets reuse them too.
        m_dvbthBw5MHzParams.OffsetStateBTS                       = new bool[]   {true, true, true, true, false, false};
        // The boundaries chain 3.40e6, 3.70e6, 5.25e6, 10.50e6, 11.75e6. Entries 4 and 5 are off
        // and keep 6.00e6 to 12.00e6.
        m_dvbthBw5MHzParams.OffsetStartFrequencyBTS              = new double[] {3.40e6, 3.70e6, 5.25e6, 10.50e6, 6.00e6, 6.00e6};
        m_dvbthBw5MHzParams.OffsetStopFrequencyBTS               = new double[] {3.70e6, 5.25e6, 10.50e6, 11.75e6, 12.00e6, 12.00e6};
        m_dvbthBw5MHzParams.OffsetSweepTimeAutoBTS               = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw5MHzParams.OffsetResolutionBWBTS                = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBw5MHzParams.OffsetResolutionBWAutoBTS            = new bool[6];
        m_dvbthBw5MHzParams.OffsetVideoBWBTS                     = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBw5MHzParams.OffsetVideoBWAutoBTS                 = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw5MHzParams.OffsetVbwRbwRatioBTS                 = new double[] {10, 10, 10, 10, 10, 10};
        // The filter table matches every other set: 3900 resolution, 39000 video, ratio 10, and 1
        // for measurement bandwidth.
        m_dvbthBw5MHzParams.OffsetMeasBWBTS                      = new int[]    {1, 1, 1, 1, 1, 1};

        // Every limit in this set is 50.0: absolute and relative, start and stop, in each of the
        // six entries.
        m_dvbthBw5MHzParams.OffsetLimitAbsStartBTS               = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw5MHzParams.OffsetLimitAbsStopBTS                = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        // Both stop-auto arrays are all false here, as in the other three bandwidth-only sets.
        m_dvbthBw5MHzParams.OffsetLimitAbsStopAutoBTS            = new bool[6];
        m_dvbthBw5MHzParams.OffsetLimitRelStartBTS               = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw5MHzParams.OffsetLimitRelStopBTS                = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw5MHzParams.OffsetLimitRelStopAutoBTS            = new bool[6];
        // Normal for all six entries. This block assigns no MS property, so the MS side of this
        // object keeps whatever the constructor left.
        m_dvbthBw5MHzParams.OffsetLimitFailMaskBTS               = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};

/********************** DVT-TH, bw = 6MHz  ****************************/

        m_dvbthBw6MHzParams.MeasType                             = RefType.Ref3_AlignTx;
        // For the 6 MHz set, 5.71e6 is about 95.2% of 6 MHz, inside an 8.00e6 span. That leaves
        // (8.00e6 - 5.71e6) / 2 = 1.145e6 on each side.
        m_dvbthBw6MHzParams.ChanIntegBW                          = new double[2] {5.71e6, 5.71e6};
        m_dvbthBw6MHzParams.ChanSpan                             = new double[2] {8.00e6,8.00e6};
        m_dvbthBw6MHzParams.ChanSweepTimeAuto                    = new bool[2]   {true, true};
        m_dvbthBw6MHzParams.ChanResolutionBW                     = new double[2] {3900, 3900};
        m_dvbthBw6MHzParams.ChanResolutionBWAuto                 = new bool[2];
        m_dvbthBw6MHzParams.ChanVideoBW                          = new double[2] {39000, 39000};
        m_dvbthBw6MHzParams.ChanVideoBWAuto                      = new bool[2]   {true, true};
        m_dvbthBw6MHzParams.ChanVbwRbwRatio                      = new double[2] {10, 10};
        m_dvbthBw6MHzParams.ChanVbwRbwRatioAuto                  = new bool[2];
        m_dvbthBw6MHzParams.RrcFilter                            = false;
        m_dvbthBw6MHzParams.FilterAlpha                          = 0.22;
        m_dvbthBw6MHzParams.ViewSelection                        = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBw6MHzParams.ViewNumSelection                     = 1;

        m_dvbthBw6MHzParams.ChannelDetector                      = DetectorMode.Sample;
        m_dvbthBw6MHzParams.OffsetDetector                       = DetectorMode.RmsNormal;

        // The enabled states and segment frequencies are identical to the 5 MHz set.
        m_dvbthBw6MHzParams.OffsetStateBTS                       = new bool[]   {true, true, true, true, false, false};
        m_dvbthBw6MHzParams.OffsetStartFrequencyBTS              = new double[] {3.40e6, 3.70e6, 5.25e6, 10.50e6, 6.00e6, 6.00e6};
        m_dvbthBw6MHzParams.OffsetStopFrequencyBTS               = new double[] {3.70e6, 5.25e6, 10.50e6, 11.75e6, 12.00e6, 12.00e6};
        m_dvbthBw6MHzParams.OffsetSweepTimeAutoBTS               = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw6MHzParams.OffsetResolutionBWBTS                = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBw6MHzParams.OffsetResolutionBWAutoBTS            = new bool[6];
        m_dvbthBw6MHzParams.OffsetVideoBWBTS                     = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBw6MHzParams.OffsetVideoBWAutoBTS                 = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw6MHzParams.OffsetVbwRbwRatioBTS                 = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthBw6MHzParams.OffsetMeasBWBTS                      = new int[]    {1, 1, 1, 1, 1, 1};

        // All limits are 50.0, with all stop-auto flags false, as in the 5 MHz set.
        m_dvbthBw6MHzParams.OffsetLimitAbsStartBTS               = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw6MHzParams.OffsetLimitAbsStopBTS                = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw6MHzParams.OffsetLimitAbsStopAutoBTS            = new bool[6];
        m_dvbthBw6MHzParams.OffsetLimitRelStartBTS               = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw6MHzParams.OffsetLimitRelStopBTS                = new double[] {50.0, 50.0, 50.0, 50.0, 50.0, 50.0};
        m_dvbthBw6MHzParams.OffsetLimitRelStopAutoBTS            = new bool[6];
        // Normal for all six entries; as with 5 MHz, no MS property is assigned for this set.
        m_dvbthBw6MHzParams.OffsetLimitFailMaskBTS               = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};

/********************** DVT-TH, bw = 1.7MHz  ****************************/

        m_dvbthBw1_7MHzParams.MeasType                           = RefType.Ref3_AlignTx;
        // For the 1.7 MHz set, 1.54e6 is about 90.6% of 1.7 MHz, lower than the roughly 95% used
        // by the other eleven sets.
        m_dvbthBw1_7MHzParams.ChanIntegBW                        = new double[2] {1.54e6, 1.54e6};
        
        // The 5.00e6 span leaves (5.00e6 - 1.54e6) / 2 = 1.73e6 on each side of the integration
        // bandwidth.
        m_dvbthBw1_7MHzParams.ChanSpan                           = new double[2] {5.00e6,5.00e6};
        m_dvbthBw1_7MHzParams.ChanSweepTimeAuto                  = new bool[2]   {true, true};
        m_dvbthBw1_7MHzParams.ChanResolutionBW                   = new double[2] {3900, 3900};
        m_dvbthBw1_7MHzParams.ChanResolutionBWAuto               = new bool[2];
        m_dvbthBw1_7MHzParams.ChanVideoBW                        = new double[2] {39000, 39000};
        m_dvbthBw1_7MHzParams.ChanVideoBWAuto                    = new bool[2]   {true, true};
        m_dvbthBw1_7MHzParams.ChanVbwRbwRatio                    = new double[2] {10, 10};
        m_dvbthBw1_7MHzParams.ChanVbwRbwRatioAuto                = new bool[2];
        m_dvbthBw1_7MHzParams.RrcFilter                          = false;
        m_dvbthBw1_7MHzParams.FilterAlpha                        = 0.22;
        m_dvbthBw1_7MHzParams.ViewSelection                      = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBw1_7MHzParams.ViewNumSelection                   = 1;

        m_dvbthBw1_7MHzParams.ChannelDetector                    = DetectorMode.Sample;
        m_dvbthBw1_7MHzParams.OffsetDetector                     = DetectorMode.RmsNormal;

        // Four segments are enabled, as in the other bandwidth-only sets.
        m_dvbthBw1_7MHzParams.OffsetStateBTS                     = new bool[]   {true, true, true, true, false, false};
        // The E+06 notation gives the same double values as the e6 literals in the 5, 6 and 10 MHz
        // blocks. The first segment starts at 3.40e6, beyond the 2.50e6 half of this set's 5.00e6
        // span.
        m_dvbthBw1_7MHzParams.OffsetStartFrequencyBTS            = new double[] {3.40E+06, 3.70E+06, 5.25E+06, 10.50E+06, 6.00E+06, 6.00E+06};
        m_dvbthBw1_7MHzParams.OffsetStopFrequencyBTS             = new double[] {3.70E+06, 5.25E+06, 10.50E+06, 11.75E+06, 12.00E+06, 12.00E+06};
        m_dvbthBw1_7MHzParams.OffsetSweepTimeAutoBTS             = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw1_7MHzParams.OffsetResolutionBWBTS              = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBw1_7MHzParams.OffsetResolutionBWAutoBTS          = new bool[6];
        m_dvbthBw1_7MHzParams.OffsetVideoBWBTS                   = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBw1_7MHzParams.OffsetVideoBWAutoBTS               = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw1_7MHzParams.OffsetVbwRbwRatioBTS               = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthBw1_7MHzParams.OffsetMeasBWBTS                    = new int[]    {1, 1, 1, 1, 1, 1};

        // The integer literals 50 convert to the same 50.0 as the other bandwidth-only sets, in
        // all four limit arrays.
        m_dvbthBw1_7MHzParams.OffsetLimitAbsStartBTS             = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw1_7MHzParams.OffsetLimitAbsStopBTS              = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw1_7MHzParams.OffsetLimitAbsStopAutoBTS          = new bool[6];
        m_dvbthBw1_7MHzParams.OffsetLimitRelStartBTS             = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw1_7MHzParams.OffsetLimitRelStopBTS              = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw1_7MHzParams.OffsetLimitRelStopAutoBTS          = new bool[6];
        // Normal for all six entries; no MS property is assigned in this block.
        m_dvbthBw1_7MHzParams.OffsetLimitFailMaskBTS             = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};

/********************** DVT-TH, bw = 10MHz  ****************************/

        m_dvbthBw10MHzParams.MeasType                               = RefType.Ref3_AlignTx;
        // For the 10 MHz set, 9.51e6 is about 95% of 10 MHz, inside a 12.00e6 span. That leaves
        // (12.00e6 - 9.51e6) / 2 = 1.245e6 on each side.
        m_dvbthBw10MHzParams.ChanIntegBW                            = new double[2] {9.51e6, 9.51e6};
        m_dvbthBw10MHzParams.ChanSpan                               = new double[2] {12.00e6,12.00e6};
        m_dvbthBw10MHzParams.ChanSweepTimeAuto                      = new bool[2]   {true, true};
        m_dvbthBw10MHzParams.ChanResolutionBW                       = new double[2] {3900, 3900};
        m_dvbthBw10MHzParams.ChanResolutionBWAuto                   = new bool[2];
        m_dvbthBw10MHzParams.ChanVideoBW                            = new double[2] {39000, 39000};
        m_dvbthBw10MHzParams.ChanVideoBWAuto                        = new bool[2]   {true, true};
        m_dvbthBw10MHzParams.ChanVbwRbwRatio                        = new double[2] {10, 10};
        m_dvbthBw10MHzParams.ChanVbwRbwRatioAuto                    = new bool[2];
        m_dvbthBw10MHzParams.RrcFilter                              = false;
        m_dvbthBw10MHzParams.FilterAlpha                            = 0.22;
        m_dvbthBw10MHzParams.ViewSelection                          = ViewSelectionEnum.AbsPwrFreq;
        m_dvbthBw10MHzParams.ViewNumSelection                       = 1;

        m_dvbthBw10MHzParams.ChannelDetector                        = DetectorMode.Sample;
        m_dvbthBw10MHzParams.OffsetDetector                         = DetectorMode.RmsNormal;

        // The enabled states and frequencies repeat the other bandwidth-only sets: four segments
        // from 3.40e6 to 11.75e6.
        m_dvbthBw10MHzParams.OffsetStateBTS                         = new bool[] {true, true, true, true, false, false};
        m_dvbthBw10MHzParams.OffsetStartFrequencyBTS                = new double[] {3.40e6, 3.70e6, 5.25e6, 10.50e6, 6.00e6, 6.00e6};
        m_dvbthBw10MHzParams.OffsetStopFrequencyBTS                 = new double[] {3.70e6, 5.25e6, 10.50e6, 11.75e6, 12.00e6, 12.00e6};
        m_dvbthBw10MHzParams.OffsetSweepTimeAutoBTS                 = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw10MHzParams.OffsetResolutionBWBTS                  = new double[] {3900, 3900, 3900, 3900, 3900, 3900};
        m_dvbthBw10MHzParams.OffsetResolutionBWAutoBTS              = new bool[6];
        m_dvbthBw10MHzParams.OffsetVideoBWBTS                       = new double[] {39000, 39000, 39000, 39000, 39000, 39000};
        m_dvbthBw10MHzParams.OffsetVideoBWAutoBTS                   = new bool[]   {true, true, true, true, true, true};
        m_dvbthBw10MHzParams.OffsetVbwRbwRatioBTS                   = new double[] {10, 10, 10, 10, 10, 10};
        m_dvbthBw10MHzParams.OffsetMeasBWBTS                        = new int[]    {1, 1, 1, 1, 1, 1};

        // All limits are 50, with stop-auto flags false, matching the 5, 6 and 1.7 MHz sets.
        m_dvbthBw10MHzParams.OffsetLimitAbsStartBTS                 = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw10MHzParams.OffsetLimitAbsStopBTS                  = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw10MHzParams.OffsetLimitAbsStopAutoBTS              = new bool[6];
        m_dvbthBw10MHzParams.OffsetLimitRelStartBTS                 = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw10MHzParams.OffsetLimitRelStopBTS                  = new double[] {50, 50, 50, 50, 50, 50};
        m_dvbthBw10MHzParams.OffsetLimitRelStopAutoBTS              = new bool[6];
        // Normal for all six entries. This is the method's last assignment, and like the other
        // bandwidth-only blocks it leaves every MS property of this set unassigned.
        m_dvbthBw10MHzParams.OffsetLimitFailMaskBTS                 = new Enum[] {FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal, FailMask.Normal};
    }

}
}
