/*
 * Builds, on first use, a fixed preset of spectrum emission mask settings for LTE TDD downlink on
 * a 5 MHz carrier, and stores it in a static field that the partial class shares. The field
 * doubles as a "done" flag: once it is non-null, later calls return at once and leave the existing
 * object alone. The preset has one pair of channel settings and four parallel sets of six offset
 * segments: outer BTS, outer MS, inner BTS and inner MS. Within each set, every array is indexed
 * by segment, so entry i of every array describes the same segment.
 */
#region Using Directives

using System.Xml.Serialization;
using BriroDor.GpsaEngine;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using static BriroDor.MAC.Sem;
using BriroDor.MacUtilities;
using BriroDor.Measurements.Common;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

#endregion

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
        #region DL for All Bandwidths

        #region DL for LTE TDD BW=5MHz (specs/05_SEM_Specs/LTE/LTE_ACLR/LTE_SEM_DL_Test_Specification_V35.doc)

        /// <summary>
        /// Returns nothing and only fills m_tddLte_DL_Bw_5MHzParams. The field stays null until the
        /// first call, and every later call keeps the object built then.
        /// </summary>
        private static void InitializeStandardLTETDD()
        {
            // The null check is the only guard. If other code has already changed the shared
            // object, calling this again does not reset those changes.
            if (m_tddLte_DL_Bw_5MHzParams != null)
            {
                return;
            }

            // Setup Parameters for Available Standard
            // - Set General Parameters
            m_tddLte_DL_Bw_5MHzParams = new RadioStdDependentParams();
            // The reference type is set to Channel. The channel arrays below hold the settings
            // used to measure the carrier itself.
            m_tddLte_DL_Bw_5MHzParams.MeasType = RefType.Channel;
            // - Set Channel Params
            m_tddLte_DL_Bw_5MHzParams.ChanIntegBW = new double[] { 4.515E6, 4.5E6 };
            // Each channel array has two entries that pair up by index. In entry 0 the integration
            // bandwidth is 4.515E6, which is 15 kHz wider than the 4.5E6 in entry 1. Both entries
            // sit inside the same 5.0E6 span.
            m_tddLte_DL_Bw_5MHzParams.ChanSpan = new double[] { 5.0E6, 5.0E6 };
            // Each value array has a bool array of the same length beside it, and here all of
            // those Auto flags are true. Keep each value array and its flag array at the same
            // length when adding entries.
            m_tddLte_DL_Bw_5MHzParams.ChanSweepTime = new double[] { 1.3986E-3, 1.3972E-3 };
            m_tddLte_DL_Bw_5MHzParams.ChanSweepTimeAuto = new bool[] { true, true };
            m_tddLte_DL_Bw_5MHzParams.ChanResolutionBW = new double[] { 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.ChanResolutionBWAuto = new bool[] { true, true };
            m_tddLte_DL_Bw_5MHzParams.ChanVideoBW = new double[] { 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.ChanVideoBWAuto = new bool[] { true, true };
            // A ratio of 1 is consistent with the VBW and RBW above, since 0.1E6 / 0.1E6 = 1.
            m_tddLte_DL_Bw_5MHzParams.ChanVbwRbwRatio = new double[] { 1, 1 };
            m_tddLte_DL_Bw_5MHzParams.ChanVbwRbwRatioAuto = new bool[] { true, true };
            // - Set Filter Params
            m_tddLte_DL_Bw_5MHzParams.RrcFilter = false;
            // 22e-2 is 0.22. It is stored even though RrcFilter is false on the line above.
            m_tddLte_DL_Bw_5MHzParams.FilterAlpha = 22e-2;
            // - Set Peripheral Params
            m_tddLte_DL_Bw_5MHzParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            // The view shows absolute power against frequency, with view number 1.
            m_tddLte_DL_Bw_5MHzParams.ViewNumSelection = 1;
            // The carrier uses an RMS detector, while the offset segments use a peak detector.
            m_tddLte_DL_Bw_5MHzParams.ChannelDetector = DetectorMode.Rms;
            m_tddLte_DL_Bw_5MHzParams.OffsetDetector = DetectorMode.Peak;
            // - Set Offset Params for outer offset defined on BTS
            // 6 offset definitions for a 5MHz carrier as per LTE specs
            m_tddLte_DL_Bw_5MHzParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            // These are start and stop edges in Hz, paired by index. For example, segment 0 runs
            // from 50 kHz to 5.05 MHz and segment 1 from 5.05 MHz to 10.05 MHz. Only segments 0 to
            // 2 are enabled by OffsetStateBTS, so segments 3 to 5 are defined but switched off.
            m_tddLte_DL_Bw_5MHzParams.OffsetStartFrequencyBTS = new double[] { 50.0E3, 5.05E6, 10.5E6, 15E6, 30E6, 40E6 };
            m_tddLte_DL_Bw_5MHzParams.OffsetStopFrequencyBTS = new double[] { 5.05E6, 10.05E6, 15E6, 30E6, 40E6, 50E6 };
            // Every segment has a 1 ms sweep time with its Auto flag set.
            m_tddLte_DL_Bw_5MHzParams.OffsetSweepTimeBTS = new double[] { 1E-3, 1E-3, 1E-3, 1E-3, 1E-3, 1E-3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetResolutionBWBTS = new double[] { 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.OffsetResolutionBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetVideoBWBTS = new double[] { 30E3, 30E3, 30E3, 30E3, 30E3, 30E3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            // 0.3 matches the bandwidths given: 30E3 video bandwidth / 0.1E6 resolution bandwidth
            // = 0.3.
            m_tddLte_DL_Bw_5MHzParams.OffsetVbwRbwRatioBTS = new double[] { 0.3, 0.3, 0.3, 0.3, 0.3, 0.3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 }; // Measure BW type
            // The absolute limit is given as a start value and a stop value per segment. Segment 0
            // goes from -5.5 at its start to -12.5 at its stop, and segments 1 and 2 keep the same
            // value at both ends.
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStartBTS = new double[] { -5.5, -12.5, -15.0, -15.0, -15.0, -15.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStopBTS = new double[] { -12.5, -12.5, -15.0, -24.0, -15.0, -15.0 };
            // The stop Auto flag is false for the three enabled segments, so their explicit stop
            // values apply as written. It is true only for the disabled segments 3 to 5.
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, true, true, true };
            // The relative limits are -30 for every segment, and every stop Auto flag is true.
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStartBTS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStopBTS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStopAutoBTS = new bool[] { true, true, true, true, true, true };
            // - Set Offset Params for outer offset defined on MS
            m_tddLte_DL_Bw_5MHzParams.OffsetStateMS = new bool[] { true, true, true, false, false, false };
            // The MS segments use their own frequency grid, separate from the BTS one, and here
            // each stop equals the next start: 0–1 MHz, 1–5 MHz, 5–6 MHz and so on up to 40 MHz.
            // As with BTS, only the first three segments are enabled.
            m_tddLte_DL_Bw_5MHzParams.OffsetStartFrequencyMS = new double[] { 0E6, 1E6, 5E6, 6E6, 10E6, 20E6 };
            m_tddLte_DL_Bw_5MHzParams.OffsetStopFrequencyMS = new double[] { 1E6, 5E6, 6E6, 10E6, 20E6, 40E6 };
            m_tddLte_DL_Bw_5MHzParams.OffsetSweepTimeMS = new double[] { 1E-3, 1E-3, 1E-3, 1E-3, 1E-3, 1E-3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetSweepTimeAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetResolutionBWMS = new double[] { 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.OffsetResolutionBWAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetVideoBWMS = new double[] { 30E3, 30E3, 30E3, 30E3, 30E3, 30E3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetVideoBWAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetVbwRbwRatioMS = new double[] { 0.3, 0.3, 0.3, 0.3, 0.3, 0.3 };
            m_tddLte_DL_Bw_5MHzParams.OffsetMeasBWMS = new int[] { 1, 1, 1, 1, 1, 1 }; // Measure BW type
            // Each MS segment has the same absolute start and stop value, for example -10 in
            // segment 1, so the mask is flat within each segment.
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStartMS = new double[] { -15.0, -10.0, -13.0, -13.0, -13.0, -13.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStopMS = new double[] { -15.0, -10.0, -13.0, -13.0, -13.0, -13.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitAbsStopAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStartMS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStopMS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitRelStopAutoMS = new bool[] { true, true, true, true, true, true };
            // - Set the limit and the fail mask
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute };
            // This assigns the same array object, not a copy. Changing an element of
            // OffsetLimitFailMaskMS also changes OffsetLimitFailMaskBTS, and the reverse.
            m_tddLte_DL_Bw_5MHzParams.OffsetLimitFailMaskMS = m_tddLte_DL_Bw_5MHzParams.OffsetLimitFailMaskBTS;
            // - Set the Offset Frequency Definition
            m_tddLte_DL_Bw_5MHzParams.OffsetFreqDefineArray = new System.Enum[] { OffsetFreqDefineType.EdgeFreq, OffsetFreqDefineType.EdgeFreq };

            // - Set Offset Params for inner offset defined on BTS
            // 6 offset definitions for a 5MHz carrier as per LTE specs
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStateBTS = new bool[] { true, true, true, false, false, false };
            // The inner BTS set repeats the outer BTS values entry for entry, but in newly created
            // arrays. Changing one set later does not affect the other.
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStartFrequencyBTS = new double[] { 50.0E3, 5.05E6, 10.5E6, 15E6, 30E6, 40E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStopFrequencyBTS = new double[] { 5.05E6, 10.05E6, 15E6, 30E6, 40E6, 50E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetSweepTimeBTS = new double[] { 1E-3, 1E-3, 1E-3, 1E-3, 1E-3, 1E-3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetResolutionBWBTS = new double[] { 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetResolutionBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVideoBWBTS = new double[] { 30E3, 30E3, 30E3, 30E3, 30E3, 30E3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVbwRbwRatioBTS = new double[] { 0.3, 0.3, 0.3, 0.3, 0.3, 0.3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 }; // Measure BW type
            // These are the same absolute limits and stop Auto pattern as the outer BTS set.
            // Segments 0 to 2 use explicit stop values.
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStartBTS = new double[] { -5.5, -12.5, -15.0, -15.0, -15.0, -15.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStopBTS = new double[] { -12.5, -12.5, -15.0, -24.0, -15.0, -15.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStartBTS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStopBTS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStopAutoBTS = new bool[] { true, true, true, true, true, true };
            // This fail mask is its own array, unlike the outer MS mask, which shares the outer
            // BTS array.
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitFailMaskBTS = new System.Enum[] { FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute };
            // - Set Offset Params for inner offset defined on MS
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStateMS = new bool[] { true, true, true, false, false, false };
            // The inner MS set mirrors the outer MS frequency grid and enable flags, again in
            // separate arrays.
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStartFrequencyMS = new double[] { 0E6, 1E6, 5E6, 6E6, 10E6, 20E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetStopFrequencyMS = new double[] { 1E6, 5E6, 6E6, 10E6, 20E6, 40E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetSweepTimeMS = new double[] { 1E-3, 1E-3, 1E-3, 1E-3, 1E-3, 1E-3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetSweepTimeAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetResolutionBWMS = new double[] { 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6, 0.1E6 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetResolutionBWAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVideoBWMS = new double[] { 30E3, 30E3, 30E3, 30E3, 30E3, 30E3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVideoBWAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetVbwRbwRatioMS = new double[] { 0.3, 0.3, 0.3, 0.3, 0.3, 0.3 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetMeasBWMS = new int[] { 1, 1, 1, 1, 1, 1 }; // Measure BW type
            // The inner MS absolute limits are flat per segment, like the outer MS ones. The fail
            // mask set next is another separately created array, and the inner frequency
            // definition closes the method with two EdgeFreqNand entries.
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStartMS = new double[] { -15.0, -10.0, -13.0, -13.0, -13.0, -13.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStopMS = new double[] { -15.0, -10.0, -13.0, -13.0, -13.0, -13.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitAbsStopAutoMS = new bool[] { true, true, true, true, true, true };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStartMS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStopMS = new double[] { -30.0, -30.0, -30.0, -30.0, -30.0, -30.0 };
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitRelStopAutoMS = new bool[] { true, true, true, true, true, true };
            // - Set the limit and the fail mask
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetLimitFailMaskMS = new System.Enum[] { FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute, FailMask.Absolute };
            // - Set the Offset Frequency Definition
            m_tddLte_DL_Bw_5MHzParams.InnerOffsetFreqDefineArray = new System.Enum[] { BriroDor.Types.InnerOffsetFreqDefineType.EdgeFreqNand, BriroDor.Types.InnerOffsetFreqDefineType.EdgeFreqNand };
        }
        #endregion DL for LTE TDD BW=5MHz (specs/05_SEM_Specs/LTE/LTE_ACLR/LTE_SEM_DL_Test_Specification_V35.doc)

        #endregion DL for All Bandwidths
    }
}
