/*
 * Builds the spectrum emission mask parameter sets for WiMAX OFDMA at twelve channel bandwidths,
 * from 1.25 MHz to 28 MHz, and keeps each one in a static field of the class. A single guarded
 * method runs once. It allocates all twelve RadioStdDependentParams objects, makes sure the WLAN
 * 802.11a and none sets exist, and fills the 1.25 MHz set from literals and from those two sets.
 * Each wider bandwidth then takes most of its fields by reference from the 1.25 MHz set. It sets
 * its own integration bandwidth, span, channel sweep time and offset frequencies, and from 7 MHz
 * upward its own offset sweep times. In every set the MS fields are then pointed at that set's BTS
 * values, so both sides read one configuration.
 */
using System;
using BriroDor.Vsa;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.Common;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
        // WiMAX OFDMA
        private static void InitializeStandardWimaxOfdma()
        {
            // Only the 1.25 MHz set is checked. All twelve sets are built together in this method,
            // so one non-null field means every set is already filled and the method returns
            // without rebuilding.
            if (m_wimaxOfdmaBw1_25MHzParams != null)
            {
                // The early return skips every assignment below, so a second call leaves all
                // arrays as they stand. An element changed at run time through one of the shared
                // arrays is not put back to the values written in this method.
                return;
            }
            // By BW the common parameters are initialized to those of WLAN 802.11a.
            m_wimaxOfdmaBw1_25MHzParams = new RadioStdDependentParams();
            // All twelve objects exist before any block fills them. Each block below writes only
            // into its own object and reads only from the 1.25 MHz object. Once the first block is
            // complete, the remaining blocks do not depend on one another.
            m_wimaxOfdmaBw3_5MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw4_375MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw5MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw7MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw8_75MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw10MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw14MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw15MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw17_5MHzParams = new RadioStdDependentParams();
            m_wimaxOfdmaBw20MHzParams = new RadioStdDependentParams();
            // The 28 MHz object is the last one allocated. No bandwidth takes fields from any
            // WiMAX OFDMA set other than the 1.25 MHz one.
            m_wimaxOfdmaBw28MHzParams = new RadioStdDependentParams();

            // These two calls must come before any read of m_wlan80211aParams or m_noneParams
            // below. Several 1.25 MHz fields copy their values from those two sets.
            InitializeStandardWlan();
            // m_noneParams supplies the three absolute-limit fields of the 1.25 MHz set. The WLAN
            // set supplies MeasType, ViewSelection, both detectors, the offset video-bandwidth
            // auto flags and the offset ratio. Whatever those two sets hold when this runs reaches
            // every WiMAX OFDMA bandwidth, because the wider sets copy these fields from the 1.25
            // MHz set.
            InitializeStandardNone();

            #region WiMAX OFDMA BW1_25MHz Params - BTS

            // The 1.25 MHz set is the template for every later bandwidth. It must be filled
            // completely before the 3.5 MHz block starts, because the later blocks copy its
            // fields.
            m_wimaxOfdmaBw1_25MHzParams.MeasType = m_wlan80211aParams.MeasType;
            // Index 0 of this array feeds the offset start and stop frequencies below. Each
            // channel array here has two entries, and every bandwidth keeps that length.
            m_wimaxOfdmaBw1_25MHzParams.ChanIntegBW = new double[] { 1.25e6, 1.25e6 };
            // The span equals the integration bandwidth, 1.25 MHz here. Every wider set keeps this
            // equality with its own value, writing the same number into both arrays.
            m_wimaxOfdmaBw1_25MHzParams.ChanSpan = new double[] { 1.25e6, 1.25e6 };
            // This is a fixed channel sweep time in seconds, about 1.04 ms. Each bandwidth has its
            // own value, rising with the span, from this one up to about 9.97 ms at 28 MHz.
            m_wimaxOfdmaBw1_25MHzParams.ChanSweepTime = new double[] { 0.001038066667, 0.001038066667 };
            // The sweep-time auto flag is true even though a fixed time is stored next to it.
            // Every wider bandwidth points at this same bool array, so flipping one element here
            // flips it for all twelve sets. The 1.25 MHz time is not in proportion with the
            // others: a quarter of the 5 MHz value would be about 0.451 ms, not 1.038 ms.
            m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto = new bool[] { true, true };
            // The resolution bandwidth is fixed at 100 kHz, with auto off. Every later bandwidth
            // copies this same array.
            m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW = new double[] { 100e3, 100e3 };
            // Resolution auto is false for both channel entries, while sweep-time and
            // video-bandwidth auto are true. This flag array and the 100 kHz array above are the
            // same objects that all wider bandwidths hold.
            m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto = new bool[] { false, false };
            // The video bandwidth is 30 kHz in both channel entries, and like the other channel
            // arrays it is shared by reference with every wider set.
            m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW = new double[] { 30e3, 30e3 };
            m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto = new bool[] { true, true };
            // The ratio matches the bandwidths set above: 30 kHz video over 100 kHz resolution
            // gives 0.3.
            m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio = new double[] { 0.3, 0.3 };
            // The ratio's auto flag is false, so 0.3 is stored as a fixed value. Nothing in this
            // method recomputes the ratio, so it stays 0.3 if ChanVideoBW or ChanResolutionBW is
            // edited afterwards.
            m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            // The RRC filter is off, yet an alpha of 0.22 is stored with it. Both are plain
            // values, so each wider block copies the numbers false and 0.22 rather than sharing
            // storage.
            m_wimaxOfdmaBw1_25MHzParams.RrcFilter = false;
            // FilterAlpha is a double, so changing it on one set after this method runs leaves the
            // other eleven sets unchanged, unlike the array fields.
            m_wimaxOfdmaBw1_25MHzParams.FilterAlpha = 0.22;
            m_wimaxOfdmaBw1_25MHzParams.ViewSelection = m_wlan80211aParams.ViewSelection;
            // ViewNumSelection is written here as 2 and not taken from the WLAN set, while
            // ViewSelection on the line above is taken from it. The wider bandwidths copy this 2.
            m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection = 2;
            // ChannelDetector and OffsetDetector come from the WLAN set. Whether later edits to
            // them are seen across sets depends on their type, which this method does not fix.
            m_wimaxOfdmaBw1_25MHzParams.ChannelDetector = m_wlan80211aParams.ChannelDetector;

            m_wimaxOfdmaBw1_25MHzParams.OffsetDetector = m_wlan80211aParams.OffsetDetector;
            // Only the first three of the six offsets are switched on. Every per-offset array in
            // this block must keep six entries so that each index lines up with this one.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS = new bool[] {true, true, true, false, false, false};
            // This runs after ChanIntegBW is assigned, because it reads ChanIntegBW[0]. Here that
            // value is 1.25e6.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw1_25MHzParams.ChanIntegBW[0]);
            // The stop frequencies come from a second call with the same 1.25e6 argument. Both
            // results are stored exactly as returned, with no check of their length against the
            // six-entry offset arrays.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw1_25MHzParams.ChanIntegBW[0]);
            // Offsets at 1.25 MHz each use a 1 ms sweep. The 3.5, 4.375 and 5 MHz sets share this
            // array, while 7 MHz and wider define their own.
            m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.001,
                0.001, 0.001, 0.001, 0.001 };
            // All six offset sweep-time auto flags are true. Every one of the twelve sets points
            // to this one bool array, including the sets from 7 MHz upward that define their own
            // sweep times.
            m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            // The offset resolution bandwidth is 100 kHz for all six offsets, matching the channel
            // value, and its auto flags on the next line are all false.
            m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS = new double[] { 100e3, 100e3, 100e3, 100e3, 100e3, 100e3 };
            m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            // The offset video bandwidth is 30 kHz for all six offsets. The matching auto flags
            // and ratio are not listed here; they come from the WLAN set on the next two lines.
            m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS = new double[] { 30e3, 30e3, 30e3, 30e3, 30e3, 30e3 };
            // This field and the ratio below are taken whole from the WLAN 802.11a set. Whatever
            // that set holds, including its length, becomes the value for every WiMAX OFDMA
            // bandwidth and for the MS side.
            m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS = m_wlan80211aParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS = m_wlan80211aParams.OffsetVbwRbwRatioBTS;
            // The offset measurement bandwidth is the integer 1 for all six offsets. This int
            // array is shared by every bandwidth and by both sides.
            m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            // The absolute limits come from the none set, not the WLAN set, and so do their stop
            // and stop-auto fields. The relative limits, their stop-auto flags and the fail masks
            // that follow are the only limit values written as literals in this method.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS = m_noneParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS = m_noneParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS = m_noneParams.OffsetLimitAbsStopAutoBTS;
            // The relative limits form a connected mask, with the stop of each offset equal to the
            // start of the next. Offset 0 runs from 0 to -25, offset 1 from -25 to -32, and offset
            // 2 from -32 to -50.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS = new double[] { 0, -25, -32, -50, -50, -50 };
            // Offsets 3 to 5 start and stop at -50, so their relative limit is flat. The sloped
            // part of the mask lies only in the three offsets that OffsetStateBTS switches on.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS = new double[] { -25, -32, -50, -50, -50, -50 };
            // Only the three disabled offsets take their stop limit automatically. The first three
            // need an explicit stop so that the mask can slope.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, true, true, true };
            // Each entry is FailMask.Domain boxed into a System.Enum, so the array type would
            // accept members of any enum. All six offsets use Domain. This one array ends up in
            // the BTS and MS fields of every bandwidth.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS = new Enum[] { FailMask.Domain, FailMask.Domain, FailMask.Domain,
                                     FailMask.Domain, FailMask.Domain, FailMask.Domain };

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStateMS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // These lines assign array references, not copies. The MS and BTS fields point to the
            // same arrays, so writing one element through either side changes both.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw1_25MHzParams.OffsetStartFrequencyBTS;
            // Most MS fields end up shared with every bandwidth, but the two frequency arrays are
            // shared only between BTS and MS of the 1.25 MHz set. Each wider set computes its own
            // frequency arrays.
            m_wimaxOfdmaBw1_25MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw1_25MHzParams.OffsetStopFrequencyBTS;
            // The MS sweep-time array is the 1 ms array that the 3.5, 4.375 and 5 MHz sets also
            // use for BTS and MS, so one array object serves eight fields across four bandwidths.
            m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeBTS;
            // The sweep-time auto flags reached here are the single array that all twelve sets use
            // on both sides. That makes 24 fields pointing at one bool array of six entries.
            m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            // The resolution bandwidth array and its auto flags become the same objects on both
            // sides, so the 100 kHz offset values cannot differ between MS and BTS while this
            // aliasing stands.
            m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            // The video-bandwidth auto flags on the MS side trace back, through the BTS field, to
            // the value taken from the WLAN set.
            m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            // The absolute limits on the MS side trace back through the BTS field to m_noneParams.
            // If these fields hold reference types, the none set, all WiMAX OFDMA BTS fields and
            // all MS fields hold the same object.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative limit arrays become shared by all 24 BTS and MS fields across the
            // bandwidths. Editing the -25 in one set's MS array therefore changes the mask for
            // every bandwidth and both sides.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            // After this line every MS field of the 1.25 MHz set mirrors a BTS field. The later
            // blocks read only the BTS and channel fields of this set, never its MS fields.
            m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW1_25MHz Params

            #region WiMAX OFDMA BW3_5MHz Params - BTS

            // Every field copied from the 1.25 MHz set shares that set's array object. An element
            // changed in one bandwidth's array changes it in every bandwidth that shares it.
            m_wimaxOfdmaBw3_5MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The integration bandwidth and span here equal the channel bandwidth, 3.5 MHz.
            m_wimaxOfdmaBw3_5MHzParams.ChanIntegBW = new double[] { 3.5e6, 3.5e6 };
            // Only ChanIntegBW, ChanSpan and ChanSweepTime get new channel arrays in this block.
            // Every other channel field below is copied by reference from the 1.25 MHz set.
            m_wimaxOfdmaBw3_5MHzParams.ChanSpan = new double[] { 3.5e6, 3.5e6 };
            // The 3.5 MHz channel sweep time is 0.7 times the 5 MHz value: 0.7 × 1.805333333 ms
            // gives 1.263733333 ms, and 0.7 is 3.5 / 5. The same proportion to span holds for
            // 4.375, 7 and 8.75 MHz against 5 MHz.
            m_wimaxOfdmaBw3_5MHzParams.ChanSweepTime = new double[] { 0.001263733333, 0.001263733333 };
            // From here down to the detectors, this set's channel auto flags, resolution, video
            // bandwidth and ratio are the same objects as those of the 1.25 MHz set.
            m_wimaxOfdmaBw3_5MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw3_5MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw3_5MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw3_5MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw3_5MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw3_5MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw3_5MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            // RrcFilter and FilterAlpha are plain values, so these two lines copy false and 0.22
            // rather than sharing storage.
            m_wimaxOfdmaBw3_5MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw3_5MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw3_5MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            // ViewNumSelection copies the value 2 written for 1.25 MHz.
            m_wimaxOfdmaBw3_5MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw3_5MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw3_5MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The offset on/off states are the 1.25 MHz array itself. Turning on offset 3 in any
            // set turns it on for every bandwidth and for both sides.
            m_wimaxOfdmaBw3_5MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are recomputed from this set's own ChanIntegBW[0], 3.5e6, so
            // they are not shared with the 1.25 MHz set.
            m_wimaxOfdmaBw3_5MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw3_5MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw3_5MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw3_5MHzParams.ChanIntegBW[0]);
            // The 3.5 MHz offsets keep the 1 ms sweeps by sharing the 1.25 MHz array, while the
            // channel sweep time here rose to about 1.26 ms.
            m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            // The measurement-bandwidth ones and all the limit arrays that follow are the 1.25 MHz
            // objects, so no limit value in this set is owned by it alone.
            m_wimaxOfdmaBw3_5MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative mask here is the same 0, -25, -32, -50 array, so the mask levels do not
            // scale with bandwidth. Only the offset frequencies from the two helper calls change
            // with it.
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw3_5MHzParams.OffsetStateMS = m_wimaxOfdmaBw3_5MHzParams.OffsetStateBTS;
            // The MS side reads this set's own BTS fields, not the 1.25 MHz fields. For the copied
            // fields the result is the same shared objects, but the frequency arrays are the ones
            // computed from 3.5e6.
            m_wimaxOfdmaBw3_5MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw3_5MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw3_5MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw3_5MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw3_5MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw3_5MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw3_5MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw3_5MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitRelStopAutoBTS;
            // After this line the 3.5 MHz set is complete, and nothing later in the method reads
            // from it.
            m_wimaxOfdmaBw3_5MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw3_5MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW3_5MHz Params

            #region WiMAX OFDMA BW4_375MHz Params - BTS

            m_wimaxOfdmaBw4_375MHzParams = new RadioStdDependentParams();
            // MeasType comes from the 1.25 MHz set, which took it from the WLAN set, so every
            // bandwidth holds the WLAN measurement type.
            m_wimaxOfdmaBw4_375MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 4.375 MHz.
            m_wimaxOfdmaBw4_375MHzParams.ChanIntegBW = new double[] { 4.375e6, 4.375e6 };
            m_wimaxOfdmaBw4_375MHzParams.ChanSpan = new double[] { 4.375e6, 4.375e6 };
            // The 4.375 MHz sweep time is 0.875 × 1.805333333 ms = 1.579666667 ms, placing it
            // between the 3.5 and 5 MHz values in proportion to span.
            m_wimaxOfdmaBw4_375MHzParams.ChanSweepTime = new double[] { 0.001579666667, 0.001579666667 };
            // The channel auto flags, bandwidths and ratio from here on are again the 1.25 MHz
            // objects.
            m_wimaxOfdmaBw4_375MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw4_375MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw4_375MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw4_375MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw4_375MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw4_375MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw4_375MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw4_375MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw4_375MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw4_375MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw4_375MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw4_375MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw4_375MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The offset states are the shared array, so this set enables the same three offsets
            // as every other bandwidth.
            m_wimaxOfdmaBw4_375MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 4.375e6.
            m_wimaxOfdmaBw4_375MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw4_375MHzParams.ChanIntegBW[0]);
            // The stop frequencies come from the same 4.375e6 as the start frequencies, and
            // neither array is shared with another bandwidth.
            m_wimaxOfdmaBw4_375MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw4_375MHzParams.ChanIntegBW[0]);
            // The offset sweep times still come from the shared 1 ms array. The first bandwidth
            // with its own offset sweep times is 7 MHz.
            m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            // The absolute and relative limits, the stop-auto flags and the fail masks are all
            // references to the 1.25 MHz arrays.
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw4_375MHzParams.OffsetStateMS = m_wimaxOfdmaBw4_375MHzParams.OffsetStateBTS;
            // The MS frequencies point at this set's arrays computed from 4.375e6, so they differ
            // from the 3.5 and 5 MHz ones while still matching this set's BTS side.
            m_wimaxOfdmaBw4_375MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw4_375MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw4_375MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw4_375MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw4_375MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw4_375MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw4_375MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw4_375MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitRelStopAutoBTS;
            // The 4.375 MHz set is complete here and is not read again in this method.
            m_wimaxOfdmaBw4_375MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw4_375MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW4_375MHz Params

            #region WiMAX OFDMA BW5MHz Params - BTS

            // MeasType is shared with the 1.25 MHz set like every other non-array field copied in
            // this block.
            m_wimaxOfdmaBw5MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 5 MHz.
            m_wimaxOfdmaBw5MHzParams.ChanIntegBW = new double[] { 5.0e6, 5.0e6 };
            m_wimaxOfdmaBw5MHzParams.ChanSpan = new double[] { 5.0e6, 5.0e6 };
            // The 5 MHz channel sweep time, 1.805333333 ms, is the value that the 3.5, 4.375, 7
            // and 8.75 MHz times scale from. It works out to about 0.361 ms per MHz of span.
            m_wimaxOfdmaBw5MHzParams.ChanSweepTime = new double[] { 0.001805333333, 0.001805333333 };
            // As in the narrower blocks, every channel field below is taken by reference or by
            // value from the 1.25 MHz set.
            m_wimaxOfdmaBw5MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw5MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw5MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw5MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw5MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw5MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw5MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw5MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw5MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw5MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw5MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw5MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw5MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The offset states are the shared array, so the first three offsets are enabled here
            // too.
            m_wimaxOfdmaBw5MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 5e6.
            m_wimaxOfdmaBw5MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw5MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw5MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw5MHzParams.ChanIntegBW[0]);
            // The 5 MHz set is the widest one that still uses the shared 1 ms offset sweep array.
            m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            // The limit fields are references to the 1.25 MHz set, so this bandwidth uses the same
            // mask levels as 1.25 MHz.
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw5MHzParams.OffsetStateMS = m_wimaxOfdmaBw5MHzParams.OffsetStateBTS;
            // The MS start frequencies point at the array computed from 5e6 for this set's BTS
            // side.
            m_wimaxOfdmaBw5MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw5MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw5MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw5MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw5MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw5MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw5MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw5MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw5MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitRelStopAutoBTS;
            // This completes the 5 MHz set; everything after builds bandwidths of 7 MHz and wider.
            m_wimaxOfdmaBw5MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw5MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW5MHz Params

            #region WiMAX OFDMA BW7MHz Params - BTS

            // MeasType is copied from the 1.25 MHz set again; only the offset sweep-time array
            // sets this block apart from the 5 MHz pattern.
            m_wimaxOfdmaBw7MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 7 MHz.
            m_wimaxOfdmaBw7MHzParams.ChanIntegBW = new double[] { 7.0e6, 7.0e6 };
            m_wimaxOfdmaBw7MHzParams.ChanSpan = new double[] { 7.0e6, 7.0e6 };
            // The 7 MHz sweep time is 1.4 × 1.805333333 ms = 2.527466667 ms, the same rate per MHz
            // as 5 MHz.
            m_wimaxOfdmaBw7MHzParams.ChanSweepTime = new double[] { 0.002527466667, 0.002527466667 };
            m_wimaxOfdmaBw7MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw7MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw7MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw7MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw7MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw7MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw7MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw7MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw7MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw7MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw7MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw7MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw7MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states keep offsets 3 to 5 switched off here as well.
            m_wimaxOfdmaBw7MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 7e6.
            m_wimaxOfdmaBw7MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw7MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw7MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw7MHzParams.ChanIntegBW[0]);
            // From 7 MHz upward, each bandwidth has its own offset sweep times. Offset 0 stays at
            // 1 ms, and offsets 2 to 5 share one longer value, here about 1.25 ms.
            m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.00108, 
                0.001253333333, 0.001253333333, 0.001253333333, 0.001253333333 };
            // The sweep-time auto flags are still the shared all-true array, even though the times
            // above are a new array owned by this set.
            m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            // The limits stay shared with the 1.25 MHz set. Only the sweep times in the offset
            // section are specific to 7 MHz.
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw7MHzParams.OffsetStateMS = m_wimaxOfdmaBw7MHzParams.OffsetStateBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw7MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw7MHzParams.OffsetStopFrequencyBTS;
            // The MS sweep-time field points at this set's own six-value array. Changing a 7 MHz
            // MS sweep time changes the 7 MHz BTS value too, but leaves every other bandwidth
            // untouched.
            m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw7MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw7MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw7MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw7MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw7MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw7MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitRelStopAutoBTS;
            // The 7 MHz set is complete here.
            m_wimaxOfdmaBw7MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw7MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW7MHz Params

            #region WiMAX OFDMA BW8_75MHz Params - BTS

            // MeasType is again shared with the 1.25 MHz set.
            m_wimaxOfdmaBw8_75MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 8.75 MHz.
            m_wimaxOfdmaBw8_75MHzParams.ChanIntegBW = new double[] { 8.75e6, 8.75e6 };
            m_wimaxOfdmaBw8_75MHzParams.ChanSpan = new double[] { 8.75e6, 8.75e6 };
            // The 8.75 MHz sweep time is 1.75 × 1.805333333 ms = 3.159333333 ms, the last channel
            // time that follows the 5 MHz rate.
            m_wimaxOfdmaBw8_75MHzParams.ChanSweepTime = new double[] { 0.003159333333, 0.003159333333 };
            m_wimaxOfdmaBw8_75MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw8_75MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw8_75MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw8_75MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw8_75MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw8_75MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw8_75MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw8_75MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw8_75MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw8_75MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw8_75MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw8_75MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw8_75MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states keep the three-offset layout here as well.
            m_wimaxOfdmaBw8_75MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 8.75e6.
            m_wimaxOfdmaBw8_75MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw8_75MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw8_75MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw8_75MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 1.35 ms and offsets 2 to 5 are 1.56 ms.
            m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.001346666667, 
                0.00156, 0.00156, 0.00156, 0.00156 };
            // The auto flags for the sweep times above are still the shared all-true array. The
            // time values themselves belong to this set alone.
            m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            // The absolute stop limits come from the none set by way of the 1.25 MHz set.
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw8_75MHzParams.OffsetStateMS = m_wimaxOfdmaBw8_75MHzParams.OffsetStateBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw8_75MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw8_75MHzParams.OffsetStopFrequencyBTS;
            // The MS sweep-time field points at the 8.75 MHz array with 1.56 ms for offsets 2 to
            // 5, so both sides use those times.
            m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw8_75MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw8_75MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw8_75MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw8_75MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw8_75MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitRelStopAutoBTS;
            // The 8.75 MHz set is complete here.
            m_wimaxOfdmaBw8_75MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw8_75MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW8_75MHz Params

            #region WiMAX OFDMA BW10MHz Params - BTS

            // MeasType continues to come from the 1.25 MHz set, so all bandwidths agree on it.
            m_wimaxOfdmaBw10MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 10 MHz.
            m_wimaxOfdmaBw10MHzParams.ChanIntegBW = new double[] { 10e6, 10e6 };
            m_wimaxOfdmaBw10MHzParams.ChanSpan = new double[] { 10e6, 10e6 };
            // 3.565533333 ms is not 2 × the 5 MHz value, which would be 3.610666667 ms. From 10
            // MHz upward the channel sweep time follows a slightly lower rate of about 0.357 ms
            // per MHz.
            m_wimaxOfdmaBw10MHzParams.ChanSweepTime = new double[] { 0.003565533333, 0.003565533333 };
            m_wimaxOfdmaBw10MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw10MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw10MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw10MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw10MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw10MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw10MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw10MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw10MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw10MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw10MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw10MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw10MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states stay in force for this set too.
            m_wimaxOfdmaBw10MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 10e6.
            m_wimaxOfdmaBw10MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw10MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw10MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw10MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 1.53 ms and offsets 2 to 5 are about 1.79 ms.
            m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.001533333333, 
                0.001786666667, 0.001786666667, 0.001786666667, 0.001786666667 };
            // Offset 1's 1.533333333 ms works out to about 0.1533 ms per MHz. The same rate gives
            // 14 MHz's 2.146666667 ms, since 14 × 0.153333 ≈ 2.1467, and 20 MHz's 3.066666667 ms.
            m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            // The absolute stop-auto flags come from the none set by way of the 1.25 MHz set.
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw10MHzParams.OffsetStateMS = m_wimaxOfdmaBw10MHzParams.OffsetStateBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw10MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw10MHzParams.OffsetStopFrequencyBTS;
            // The MS sweep-time field points at this set's own array, so the 10 MHz times apply to
            // both sides.
            m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw10MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw10MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw10MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw10MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw10MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw10MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitRelStopAutoBTS;
            // The 10 MHz set is complete here.
            m_wimaxOfdmaBw10MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw10MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW10MHz Params

            #region WiMAX OFDMA BW14MHz Params - BTS

            // MeasType is copied from the 1.25 MHz set as in every block.
            m_wimaxOfdmaBw14MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 14 MHz.
            m_wimaxOfdmaBw14MHzParams.ChanIntegBW = new double[] { 14e6, 14e6 };
            m_wimaxOfdmaBw14MHzParams.ChanSpan = new double[] { 14e6, 14e6 };
            // 5.0098 ms is not twice the 7 MHz value, which would be 2 × 2.527466667 = 5.054933333
            // ms. The 14 MHz time is its own constant, at about 0.358 ms per MHz.
            m_wimaxOfdmaBw14MHzParams.ChanSweepTime = new double[] { 0.0050098, 0.0050098 };
            m_wimaxOfdmaBw14MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw14MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw14MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw14MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw14MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw14MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw14MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw14MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw14MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw14MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw14MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw14MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw14MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The offset states are the shared 1.25 MHz array here as well.
            m_wimaxOfdmaBw14MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 14e6.
            m_wimaxOfdmaBw14MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw14MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw14MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw14MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 2.15 ms and offsets 2 to 5 are about 2.49 ms.
            m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.002146666667, 
                0.002493333333, 0.002493333333, 0.002493333333, 0.002493333333 };
            // Offsets 2 to 5 at 2.493333333 ms come to about 0.1781 ms per MHz. The auto flags for
            // those times are the shared all-true array.
            m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative limits are the shared array, so the 14 MHz mask has the same levels as
            // 1.25 MHz.
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw14MHzParams.OffsetStateMS = m_wimaxOfdmaBw14MHzParams.OffsetStateBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw14MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw14MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw14MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw14MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw14MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw14MHzParams.OffsetVideoBWAutoBTS;
            // In this block the MeasBW and VbwRbwRatio MS lines appear in the opposite order to
            // the other blocks. The order within the MS group has no effect, since each line only
            // reads a BTS field that is already set.
            m_wimaxOfdmaBw14MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw14MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw14MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitRelStopAutoBTS;
            // The 14 MHz set is complete here.
            m_wimaxOfdmaBw14MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw14MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW14MHz Params

            #region WiMAX OFDMA BW15MHz Params - BTS

            // MeasType is shared with the 1.25 MHz set.
            m_wimaxOfdmaBw15MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 15 MHz.
            m_wimaxOfdmaBw15MHzParams.ChanIntegBW = new double[] { 15e6, 15e6 };
            m_wimaxOfdmaBw15MHzParams.ChanSpan = new double[] { 15e6, 15e6 };
            // 5.370866667 ms is about 0.358 ms per MHz of the 15 MHz span, close to the 14 MHz
            // rate but not equal to it.
            m_wimaxOfdmaBw15MHzParams.ChanSweepTime = new double[] { 0.005370866667, 0.005370866667 };
            m_wimaxOfdmaBw15MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw15MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw15MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw15MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw15MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw15MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw15MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw15MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw15MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw15MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw15MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw15MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw15MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states apply to this set as well.
            m_wimaxOfdmaBw15MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 15e6.
            m_wimaxOfdmaBw15MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw15MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw15MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw15MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 2.31 ms and offsets 2 to 5 are 2.68 ms.
            m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.002306666667, 
                0.00268, 0.00268, 0.00268, 0.00268 };
            // Offsets 2 to 5 at 2.68 ms are exactly 1.5 times the 10 MHz value: 1.5 × 1.786666667
            // = 2.68. Offset 1, 2.306666667 ms, is not 1.5 × 1.533333333 = 2.3 ms.
            m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative limits are the shared 1.25 MHz array.
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw15MHzParams.OffsetStateMS = m_wimaxOfdmaBw15MHzParams.OffsetStateBTS;
            // The MS frequencies point at the arrays computed from 15e6 for this set's BTS side.
            m_wimaxOfdmaBw15MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw15MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw15MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw15MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw15MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw15MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw15MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw15MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw15MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitRelStopAutoBTS;
            // The 15 MHz set is complete here.
            m_wimaxOfdmaBw15MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw15MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW15MHz Params

            #region WiMAX OFDMA BW17_5MHz Params - BTS

            // MeasType is shared with the 1.25 MHz set.
            m_wimaxOfdmaBw17_5MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 17.5 MHz.
            m_wimaxOfdmaBw17_5MHzParams.ChanIntegBW = new double[] { 17.5e6, 17.5e6 };
            m_wimaxOfdmaBw17_5MHzParams.ChanSpan = new double[] { 17.5e6, 17.5e6 };
            // 6.273533333 ms is not twice the 8.75 MHz value, which would be 6.318666667 ms, even
            // though 17.5 is twice 8.75.
            m_wimaxOfdmaBw17_5MHzParams.ChanSweepTime = new double[] { 0.006273533333, 0.006273533333 };
            m_wimaxOfdmaBw17_5MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw17_5MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw17_5MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw17_5MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw17_5MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw17_5MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw17_5MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw17_5MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw17_5MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw17_5MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw17_5MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw17_5MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw17_5MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states apply to this set as well.
            m_wimaxOfdmaBw17_5MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 17.5e6.
            m_wimaxOfdmaBw17_5MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw17_5MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw17_5MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw17_5MHzParams.ChanIntegBW[0]);
            // Offset 1 is 2.68 ms and offsets 2 to 5 are 3.12 ms.
            m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.00268, 
                0.00312, 0.00312, 0.00312, 0.00312 };
            // Offsets 2 to 5 at 3.12 ms are exactly twice the 1.56 ms used at 8.75 MHz. Offset 1,
            // 2.68 ms, is not twice 1.346666667 ms.
            m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The limit fields here are the shared 1.25 MHz arrays.
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw17_5MHzParams.OffsetStateMS = m_wimaxOfdmaBw17_5MHzParams.OffsetStateBTS;
            // The MS frequencies point at this set's arrays computed from 17.5e6.
            m_wimaxOfdmaBw17_5MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw17_5MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw17_5MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw17_5MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw17_5MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw17_5MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw17_5MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw17_5MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitRelStopAutoBTS;
            // The 17.5 MHz set is complete here.
            m_wimaxOfdmaBw17_5MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw17_5MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW17_5MHz Params

            #region WiMAX OFDMA BW20MHz Params - BTS

            // MeasType is shared with the 1.25 MHz set.
            m_wimaxOfdmaBw20MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 20 MHz.
            m_wimaxOfdmaBw20MHzParams.ChanIntegBW = new double[] { 20e6, 20e6 };
            m_wimaxOfdmaBw20MHzParams.ChanSpan = new double[] { 20e6, 20e6 };
            // This channel sweep time is exactly twice the 10 MHz value: 2 × 3.5655 ms is about
            // 7.131 ms.
            m_wimaxOfdmaBw20MHzParams.ChanSweepTime = new double[] { 0.007131066667, 0.007131066667 };
            // The sweep-time auto flags are the shared array, so the 20 MHz channel time sits next
            // to the same true flags as every bandwidth.
            m_wimaxOfdmaBw20MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw20MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw20MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw20MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw20MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw20MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw20MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw20MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw20MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw20MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw20MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw20MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw20MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states apply to this set as well.
            m_wimaxOfdmaBw20MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 20e6.
            m_wimaxOfdmaBw20MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw20MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw20MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw20MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 3.07 ms and offsets 2 to 5 are 3.56 ms.
            m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.003066666667, 
                0.00356, 0.00356, 0.00356, 0.00356 };
            // Offsets 2 to 5 at 3.56 ms equal 20 × 0.178 ms, and 28 MHz uses the same 0.178 ms per
            // MHz for its 4.984 ms. Offset 1, 3.066666667 ms, is exactly twice the 10 MHz offset
            // 1.
            m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative limits are the shared 1.25 MHz array.
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;    

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw20MHzParams.OffsetStateMS = m_wimaxOfdmaBw20MHzParams.OffsetStateBTS;
            // The MS frequencies point at the arrays computed from 20e6.
            m_wimaxOfdmaBw20MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw20MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw20MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw20MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw20MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw20MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw20MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw20MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw20MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitRelStopAutoBTS;
            // The 20 MHz set is complete here.
            m_wimaxOfdmaBw20MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw20MHzParams.OffsetLimitFailMaskBTS; 

            #endregion // WiMAX OFDMA BW20MHz Params

            #region WiMAX OFDMA BW28MHz Params - BTS

            // MeasType is shared with the 1.25 MHz set in the last block as in all the others.
            m_wimaxOfdmaBw28MHzParams.MeasType = m_wimaxOfdmaBw1_25MHzParams.MeasType;
            // The span and integration bandwidth are both 28 MHz, the widest set in this method.
            m_wimaxOfdmaBw28MHzParams.ChanIntegBW = new double[] { 28e6, 28e6 };
            m_wimaxOfdmaBw28MHzParams.ChanSpan = new double[] { 28e6, 28e6 };
            // 9.974466667 ms is about 0.356 ms per MHz. It is not twice the 14 MHz value, which
            // would be 10.0196 ms.
            m_wimaxOfdmaBw28MHzParams.ChanSweepTime = new double[] { 0.009974466667, 0.009974466667 };
            m_wimaxOfdmaBw28MHzParams.ChanSweepTimeAuto = m_wimaxOfdmaBw1_25MHzParams.ChanSweepTimeAuto;
            m_wimaxOfdmaBw28MHzParams.ChanResolutionBW = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBW;
            m_wimaxOfdmaBw28MHzParams.ChanResolutionBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanResolutionBWAuto;
            m_wimaxOfdmaBw28MHzParams.ChanVideoBW = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBW;
            m_wimaxOfdmaBw28MHzParams.ChanVideoBWAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVideoBWAuto;
            m_wimaxOfdmaBw28MHzParams.ChanVbwRbwRatio = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatio;
            m_wimaxOfdmaBw28MHzParams.ChanVbwRbwRatioAuto = m_wimaxOfdmaBw1_25MHzParams.ChanVbwRbwRatioAuto;
            m_wimaxOfdmaBw28MHzParams.RrcFilter = m_wimaxOfdmaBw1_25MHzParams.RrcFilter;
            m_wimaxOfdmaBw28MHzParams.FilterAlpha = m_wimaxOfdmaBw1_25MHzParams.FilterAlpha;
            m_wimaxOfdmaBw28MHzParams.ViewSelection = m_wimaxOfdmaBw1_25MHzParams.ViewSelection;
            m_wimaxOfdmaBw28MHzParams.ViewNumSelection = m_wimaxOfdmaBw1_25MHzParams.ViewNumSelection;
            m_wimaxOfdmaBw28MHzParams.ChannelDetector = m_wimaxOfdmaBw1_25MHzParams.ChannelDetector;

            m_wimaxOfdmaBw28MHzParams.OffsetDetector = m_wimaxOfdmaBw1_25MHzParams.OffsetDetector;
            // The shared offset states apply to the widest set as well.
            m_wimaxOfdmaBw28MHzParams.OffsetStateBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetStateBTS;
            // The offset frequencies are derived from 28e6.
            m_wimaxOfdmaBw28MHzParams.OffsetStartFrequencyBTS = OffsetStartFreqWimaxOfdma2004(m_wimaxOfdmaBw28MHzParams.ChanIntegBW[0]);
            m_wimaxOfdmaBw28MHzParams.OffsetStopFrequencyBTS = OffsetStopFreqWimaxOfdma2004(m_wimaxOfdmaBw28MHzParams.ChanIntegBW[0]);
            // Offset 1 is about 4.29 ms and offsets 2 to 5 are about 4.98 ms, the longest offset
            // sweeps of all the sets.
            m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeBTS = new double[] { 0.001, 0.0042898, 
                0.004984, 0.004984, 0.004984, 0.004984 };
            // The auto flags for the 28 MHz sweep times are the shared all-true array. Offset 1's
            // 4.2898 ms does not follow the 0.1533 ms per MHz rate, which would give about 4.2933
            // ms.
            m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVideoBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVideoBWAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVbwRbwRatioBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetMeasBWBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitAbsStopAutoBTS;
            // The relative limits are the shared 1.25 MHz array, so even the widest bandwidth
            // keeps the 0, -25, -32, -50 levels.
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStartBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopAutoBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitRelStopAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitFailMaskBTS = m_wimaxOfdmaBw1_25MHzParams.OffsetLimitFailMaskBTS;

            //Currently, BTS and MS are sharing the common parameters.
            m_wimaxOfdmaBw28MHzParams.OffsetStateMS = m_wimaxOfdmaBw28MHzParams.OffsetStateBTS;
            // The MS frequencies point at the arrays computed from 28e6.
            m_wimaxOfdmaBw28MHzParams.OffsetStartFrequencyMS = m_wimaxOfdmaBw28MHzParams.OffsetStartFrequencyBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetStopFrequencyMS = m_wimaxOfdmaBw28MHzParams.OffsetStopFrequencyBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeMS = m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeAutoMS = m_wimaxOfdmaBw28MHzParams.OffsetSweepTimeAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWMS = m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWAutoMS = m_wimaxOfdmaBw28MHzParams.OffsetResolutionBWAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVideoBWMS = m_wimaxOfdmaBw28MHzParams.OffsetVideoBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVideoBWAutoMS = m_wimaxOfdmaBw28MHzParams.OffsetVideoBWAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetVbwRbwRatioMS = m_wimaxOfdmaBw28MHzParams.OffsetVbwRbwRatioBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetMeasBWMS = m_wimaxOfdmaBw28MHzParams.OffsetMeasBWBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStartMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStartBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopAutoMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitAbsStopAutoBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStartMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStartBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopBTS;
            m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopAutoMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitRelStopAutoBTS;
            // This is the final assignment. With m_wimaxOfdmaBw1_25MHzParams set non-null at the
            // start, any later call returns at the guard without touching these twelve sets.
            m_wimaxOfdmaBw28MHzParams.OffsetLimitFailMaskMS = m_wimaxOfdmaBw28MHzParams.OffsetLimitFailMaskBTS;

            #endregion // WiMAX OFDMA BW28MHz Params
        }  
    }
}
