/*
 * Fills two static RadioStdDependentParams objects with fixed DTMB settings for a channel-power
 * reference measurement plus a six-slot offset emission mask: one in m_dtmbBw8MHzParams, the other
 * in m_dtmbBw6MHzParams. InitializeStandardDTMB returns at once if the 8 MHz object already
 * exists, so repeat calls keep the objects built by the first call. Every channel array has two
 * entries and every offset array has six. Each set spells out the base station mask in full. It
 * then builds the mobile terminal mask from those base station values, writing only the sweep
 * times anew.
 */
using BriroDor.MAC.PhysicsEnums;
using static BriroDor.MAC.Sem;
using System;

namespace BriroDor.Measurements.Sem
{
    public static partial class RadioStandardOnSem
    {
        #region InitializeStandard Functions
        /// <summary>
        /// Lazily builds both DTMB parameter sets. The guard below is the only thing that stops a
        /// second call from replacing objects that other code may already hold.
        /// </summary>
        static void InitializeStandardDTMB()
        {
            // Only the 8 MHz field is tested. Within this method the 8 MHz and 6 MHz objects are
            // created back to back, so a non-null 8 MHz set marks the whole method as having run
            // before.
            if (m_dtmbBw8MHzParams != null)
                return;

            // Both objects are created before any property is filled, so the 6 MHz set exists as
            // soon as the guard field is non-null.
            m_dtmbBw8MHzParams = new RadioStdDependentParams();
            m_dtmbBw6MHzParams = new RadioStdDependentParams();

            //////////////////////////////////
            // DTMB Mandatory parameters
            //////////////////////////////////
            m_dtmbBw8MHzParams.MeasType = RefType.ChannelPwr;
            // Each channel array holds two identical entries; the integration bandwidth of 7.56e6
            // is narrower than the 10.0e6 span set next.
            m_dtmbBw8MHzParams.ChanIntegBW                   = new double[] { 7.56e6, 7.56e6 };
            m_dtmbBw8MHzParams.ChanSpan                      = new double[] { 10.0e6, 10.0e6 };
            // This explicit sweep time is stored even though its auto flag is on, so the value is
            // kept alongside the automatic setting.
            m_dtmbBw8MHzParams.ChanSweepTime                 = new double[] { 783.40873333e-3, 783.40873333e-3 };
            m_dtmbBw8MHzParams.ChanSweepTimeAuto             = new bool[] { true, true };
            // Resolution bandwidth is pinned at 3.9 kHz with its auto flag off, while video
            // bandwidth follows at 39 kHz: 39.0e3 / 3.9e3 = 10, matching the VBW/RBW ratio of 10.
            m_dtmbBw8MHzParams.ChanResolutionBW              = new double[] { 3.9e3, 3.9e3 };
            m_dtmbBw8MHzParams.ChanResolutionBWAuto          = new bool[] { false, false };
            m_dtmbBw8MHzParams.ChanVideoBW                   = new double[] { 39.0e3, 39.0e3 };
            m_dtmbBw8MHzParams.ChanVideoBWAuto               = new bool[] { true, true };
            m_dtmbBw8MHzParams.ChanVbwRbwRatio               = new double[] { 10, 10 };
            m_dtmbBw8MHzParams.ChanVbwRbwRatioAuto           = new bool[] { false, false };
            // Root-raised-cosine filtering is switched on with a roll-off factor of 0.05.
            m_dtmbBw8MHzParams.RrcFilter                     = true;
            m_dtmbBw8MHzParams.FilterAlpha                   = 0.05;
            m_dtmbBw8MHzParams.ViewSelection                 = ViewSelectionEnum.AbsPwrFreq;
            m_dtmbBw8MHzParams.ViewNumSelection              = 1;
            // An RMS detector is used on both the channel and the offsets, so the channel
            // reference and the offset readings are taken the same way.
            m_dtmbBw8MHzParams.ChannelDetector               = DetectorMode.Rms;
            m_dtmbBw8MHzParams.OffsetDetector                = DetectorMode.Rms;
            // Offsets to Base Station Emission Mask
            m_dtmbBw8MHzParams.OffsetStateBTS                = new bool[] { true, true, true, false, false, false };
            // Only the first three of six offset slots are enabled. Their ranges touch end to end:
            // 3.8–4.2, 4.2–6.0 and 6.0–12.0 MHz, each stop equal to the next start. The three
            // disabled slots still carry values so every offset array keeps six entries.
            m_dtmbBw8MHzParams.OffsetStartFrequencyBTS       = new double[] { 3.8e6, 4.2e6, 6.0e6, 6.0e6, 6.0e6, 6.0e6 };
            m_dtmbBw8MHzParams.OffsetStopFrequencyBTS        = new double[] { 4.2e6, 6.0e6, 12.0e6, 12.0e6, 12.0e6, 12.0e6 };
            // Per-slot sweep times grow with the width of each segment: 0.4 MHz gets about 24.3
            // ms, 1.8 MHz about 109.3 ms and 6.0 MHz about 364.1 ms.
            m_dtmbBw8MHzParams.OffsetSweepTimeBTS            = new double[] { 24.28566667e-3, 109.2832e-3, 364.11166667e-3, 1.0e-3, 1.0e-3, 1.0e-3 };
            m_dtmbBw8MHzParams.OffsetSweepTimeAutoBTS        = new bool[] { true, true, true, true, true, true };
            m_dtmbBw8MHzParams.OffsetResolutionBWBTS         = new double[] { 3.9e3, 3.9e3, 3.9e3, 3.9e3, 3.9e3, 3.9e3 };
            m_dtmbBw8MHzParams.OffsetResolutionBWAutoBTS     = new bool[] { false, false, false, false, false, false };
            m_dtmbBw8MHzParams.OffsetVideoBWBTS              = new double[] { 39.0e3, 39.0e3, 39.0e3, 39.0e3, 39.0e3, 39.0e3 };
            m_dtmbBw8MHzParams.OffsetVideoBWAutoBTS          = new bool[] { true, true, true, true, true, true };
            m_dtmbBw8MHzParams.OffsetVbwRbwRatioBTS          = new double[] { 10.0, 10.0, 10.0, 10.0, 10.0, 10.0 };
            m_dtmbBw8MHzParams.OffsetMeasBWBTS               = new int[] { 1, 1, 1, 1, 1, 1 };
            // Absolute limits in dB units per slot. Slot two ramps from -14 to -26, while slots
            // one and three hold a flat -14 and -26. This joins the enabled segments without a
            // step.
            m_dtmbBw8MHzParams.OffsetLimitAbsStartBTS        = new double[] { -14.0, -14.0, -26.0, -13.0, -13.0, -13.0 };
            m_dtmbBw8MHzParams.OffsetLimitAbsStopBTS         = new double[] { -14.0, -26.0, -26.0, -13.0, -13.0, -13.0 };
            // The stop-auto flag is on exactly where the absolute start and stop are equal, and
            // off for the ramped second slot whose stop must be taken as written.
            m_dtmbBw8MHzParams.OffsetLimitAbsStopAutoBTS     = new bool[] { true, false, true, true, true, true };
            // Relative limits also chain from slot to slot: -32.8 to -83, -83 to -95, then -95 to
            // -120, each stop equal to the next start. Stop-auto is off in all six slots.
            m_dtmbBw8MHzParams.OffsetLimitRelStartBTS        = new double[] { -32.8, -83.0, -95.0, -120.0, -120.0, -120.0 };
            m_dtmbBw8MHzParams.OffsetLimitRelStopBTS         = new double[] { -83.0, -95.0, -120.0, -120.0, -120.0, -120.0 };
            m_dtmbBw8MHzParams.OffsetLimitRelStopAutoBTS     = new bool[] { false, false, false, false, false, false };
            // Offsets to Mobile Terminal Emission Mask
            m_dtmbBw8MHzParams.OffsetStateMS                 = m_dtmbBw8MHzParams.OffsetStateBTS;
            m_dtmbBw8MHzParams.OffsetStartFrequencyMS        = m_dtmbBw8MHzParams.OffsetStartFrequencyBTS;
            m_dtmbBw8MHzParams.OffsetStopFrequencyMS         = m_dtmbBw8MHzParams.OffsetStopFrequencyBTS;
            // Unlike the other mobile terminal entries, the sweep times are written as a new
            // array. For 8 MHz the values equal the base station ones.
            m_dtmbBw8MHzParams.OffsetSweepTimeMS             = new double[] { 24.28566667e-3, 109.2832e-3, 364.11166667e-3, 1.0e-3, 1.0e-3, 1.0e-3 };
            m_dtmbBw8MHzParams.OffsetSweepTimeAutoMS         = m_dtmbBw8MHzParams.OffsetSweepTimeAutoBTS;
            m_dtmbBw8MHzParams.OffsetResolutionBWMS          = m_dtmbBw8MHzParams.OffsetResolutionBWBTS;
            m_dtmbBw8MHzParams.OffsetResolutionBWAutoMS      = m_dtmbBw8MHzParams.OffsetResolutionBWAutoBTS;
            m_dtmbBw8MHzParams.OffsetVideoBWMS               = m_dtmbBw8MHzParams.OffsetVideoBWBTS;
            m_dtmbBw8MHzParams.OffsetVideoBWAutoMS           = m_dtmbBw8MHzParams.OffsetVideoBWAutoBTS;
            m_dtmbBw8MHzParams.OffsetVbwRbwRatioMS           = m_dtmbBw8MHzParams.OffsetVbwRbwRatioBTS;
            m_dtmbBw8MHzParams.OffsetMeasBWMS                = m_dtmbBw8MHzParams.OffsetMeasBWBTS;
            m_dtmbBw8MHzParams.OffsetLimitAbsStartMS         = m_dtmbBw8MHzParams.OffsetLimitAbsStartBTS;
            m_dtmbBw8MHzParams.OffsetLimitAbsStopMS          = m_dtmbBw8MHzParams.OffsetLimitAbsStopBTS;
            m_dtmbBw8MHzParams.OffsetLimitAbsStopAutoMS      = m_dtmbBw8MHzParams.OffsetLimitAbsStopAutoBTS;
            m_dtmbBw8MHzParams.OffsetLimitRelStartMS         = m_dtmbBw8MHzParams.OffsetLimitRelStartBTS;
            m_dtmbBw8MHzParams.OffsetLimitRelStopMS          = m_dtmbBw8MHzParams.OffsetLimitRelStopBTS;
            m_dtmbBw8MHzParams.OffsetLimitRelStopAutoMS      = m_dtmbBw8MHzParams.OffsetLimitRelStopAutoBTS;
            // All six slots use FailMask.RelAbs. The array is typed System.Enum[] so it can hold
            // enum values of any type.
            m_dtmbBw8MHzParams.OffsetLimitFailMaskBTS        = new System.Enum[] { FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs };
            // This must run after the base station fail mask is assigned, or the mobile terminal
            // mask would take whatever that property held beforehand.
            m_dtmbBw8MHzParams.OffsetLimitFailMaskMS         = m_dtmbBw8MHzParams.OffsetLimitFailMaskBTS;

            //////////////////////////////////
            // 6 MHz DTMB Mandatory parameters
            //////////////////////////////////
            m_dtmbBw6MHzParams.MeasType = RefType.ChannelPwr;
            // The 6 MHz set keeps the 8 MHz channel settings except for a 5.67 MHz integration
            // bandwidth and a slightly longer 783.4368 ms sweep time.
            m_dtmbBw6MHzParams.ChanIntegBW = new double[] { 5.67e6, 5.67e6 };
            m_dtmbBw6MHzParams.ChanSpan = new double[] { 10.0e6, 10.0e6 };
            m_dtmbBw6MHzParams.ChanSweepTime = new double[] { 783.43680000e-3, 783.43680000e-3 };
            m_dtmbBw6MHzParams.ChanSweepTimeAuto = new bool[] { true, true };
            m_dtmbBw6MHzParams.ChanResolutionBW = new double[] { 3.9e3, 3.9e3 };
            m_dtmbBw6MHzParams.ChanResolutionBWAuto = new bool[] { false, false };
            m_dtmbBw6MHzParams.ChanVideoBW = new double[] { 39.0e3, 39.0e3 };
            m_dtmbBw6MHzParams.ChanVideoBWAuto = new bool[] { true, true };
            m_dtmbBw6MHzParams.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_dtmbBw6MHzParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_dtmbBw6MHzParams.RrcFilter = true;
            m_dtmbBw6MHzParams.FilterAlpha = 0.05;
            m_dtmbBw6MHzParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_dtmbBw6MHzParams.ViewNumSelection = 1;
            m_dtmbBw6MHzParams.ChannelDetector = DetectorMode.Rms;
            m_dtmbBw6MHzParams.OffsetDetector = DetectorMode.Rms;
            // Offsets to Base Station Emission Mask
            m_dtmbBw6MHzParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            // Enabled segments again abut: 3.1–3.2, 3.2–5.0 and 5.0–11.0 MHz. The disabled slots
            // keep the 6–12 MHz values.
            m_dtmbBw6MHzParams.OffsetStartFrequencyBTS = new double[] { 3.1e6, 3.2e6, 5.0e6, 6.0e6, 6.0e6, 6.0e6 };
            m_dtmbBw6MHzParams.OffsetStopFrequencyBTS = new double[] { 3.2e6, 5.0e6, 11.0e6, 12.0e6, 12.0e6, 12.0e6 };
            // The first slot's base station sweep time is 1 ms, while the matching mobile terminal
            // entry is 6.08 ms. So here, unlike the 8 MHz set, the two masks' sweep times differ.
            m_dtmbBw6MHzParams.OffsetSweepTimeBTS = new double[] { 1.0e-3, 109.2832e-3, 364.11166667e-3, 1.0e-3, 1.0e-3, 1.0e-3 };
            m_dtmbBw6MHzParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_dtmbBw6MHzParams.OffsetResolutionBWBTS = new double[] { 3.9e3, 3.9e3, 3.9e3, 3.9e3, 3.9e3, 3.9e3 };
            m_dtmbBw6MHzParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_dtmbBw6MHzParams.OffsetVideoBWBTS = new double[] { 39.0e3, 39.0e3, 39.0e3, 39.0e3, 39.0e3, 39.0e3 };
            m_dtmbBw6MHzParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_dtmbBw6MHzParams.OffsetVbwRbwRatioBTS = new double[] { 10.0, 10.0, 10.0, 10.0, 10.0, 10.0 };
            m_dtmbBw6MHzParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            // Every absolute and relative limit, start and stop, in all six slots is 50.0, with
            // stop-auto off throughout, so the 6 MHz mask is flat rather than stepped.
            m_dtmbBw6MHzParams.OffsetLimitAbsStartBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
            m_dtmbBw6MHzParams.OffsetLimitAbsStopBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
            m_dtmbBw6MHzParams.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_dtmbBw6MHzParams.OffsetLimitRelStartBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
            m_dtmbBw6MHzParams.OffsetLimitRelStopBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
            m_dtmbBw6MHzParams.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Offsets to Mobile Terminal Emission Mask
            m_dtmbBw6MHzParams.OffsetStateMS = m_dtmbBw6MHzParams.OffsetStateBTS;
            m_dtmbBw6MHzParams.OffsetStartFrequencyMS = m_dtmbBw6MHzParams.OffsetStartFrequencyBTS;
            m_dtmbBw6MHzParams.OffsetStopFrequencyMS = m_dtmbBw6MHzParams.OffsetStopFrequencyBTS;
            // Written separately because its first slot differs from the base station array. Slots
            // two to six match it.
            m_dtmbBw6MHzParams.OffsetSweepTimeMS = new double[] { 6.080e-3, 109.2832e-3, 364.11166667e-3, 1.0e-3, 1.0e-3, 1.0e-3 };
            m_dtmbBw6MHzParams.OffsetSweepTimeAutoMS = m_dtmbBw6MHzParams.OffsetSweepTimeAutoBTS;
            m_dtmbBw6MHzParams.OffsetResolutionBWMS = m_dtmbBw6MHzParams.OffsetResolutionBWBTS;
            m_dtmbBw6MHzParams.OffsetResolutionBWAutoMS = m_dtmbBw6MHzParams.OffsetResolutionBWAutoBTS;
            m_dtmbBw6MHzParams.OffsetVideoBWMS = m_dtmbBw6MHzParams.OffsetVideoBWBTS;
            m_dtmbBw6MHzParams.OffsetVideoBWAutoMS = m_dtmbBw6MHzParams.OffsetVideoBWAutoBTS;
            m_dtmbBw6MHzParams.OffsetVbwRbwRatioMS = m_dtmbBw6MHzParams.OffsetVbwRbwRatioBTS;
            m_dtmbBw6MHzParams.OffsetMeasBWMS = m_dtmbBw6MHzParams.OffsetMeasBWBTS;
            m_dtmbBw6MHzParams.OffsetLimitAbsStartMS = m_dtmbBw6MHzParams.OffsetLimitAbsStartBTS;
            m_dtmbBw6MHzParams.OffsetLimitAbsStopMS = m_dtmbBw6MHzParams.OffsetLimitAbsStopBTS;
            m_dtmbBw6MHzParams.OffsetLimitAbsStopAutoMS = m_dtmbBw6MHzParams.OffsetLimitAbsStopAutoBTS;
            m_dtmbBw6MHzParams.OffsetLimitRelStartMS = m_dtmbBw6MHzParams.OffsetLimitRelStartBTS;
            m_dtmbBw6MHzParams.OffsetLimitRelStopMS = m_dtmbBw6MHzParams.OffsetLimitRelStopBTS;
            m_dtmbBw6MHzParams.OffsetLimitRelStopAutoMS = m_dtmbBw6MHzParams.OffsetLimitRelStopAutoBTS;
            // As in the 8 MHz set, the fail mask is assigned before the mobile terminal copy on
            // the next line reads it.
            m_dtmbBw6MHzParams.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs, FailMask.RelAbs };
            m_dtmbBw6MHzParams.OffsetLimitFailMaskMS = m_dtmbBw6MHzParams.OffsetLimitFailMaskBTS;
        }
        #endregion // InitializeStandard Functions

    } // End RadioStandardOnSem
}
