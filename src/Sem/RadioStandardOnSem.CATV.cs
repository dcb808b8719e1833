/*
 * Builds five preset parameter sets for spectrum emission measurements of digital cable signals: a
 * general set and one each for the J83A, J83B 64-QAM, J83B 256-QAM and J83C variants.
 * InitializeStandardCATV fills the static fields m_digitalCATVParams and its four suffixed
 * siblings in a single pass, and a null test on the first field keeps later calls from rebuilding
 * them. Each set has a two-entry channel configuration and a six-slot list of offset segments,
 * with BTS and MS names for the segment arrays. The five sets hold identical values except for
 * channel integration bandwidth and filter alpha. Code that reads the five fields relies on this
 * method having filled them.
 */
using System;
using System.Collections.Generic;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// A static class to specify the radio standards specific version of RRCFilter, if any
    /// </summary>    
    public static partial class RadioStandardOnSem
    {
        /// <summary>
        /// Fills all five CATV parameter sets in one pass. It is private and takes no arguments, so
        /// it runs only when the class calls it, and repeat calls cost almost nothing because of
        /// the guard below. Any new CATV variant added here must be created in this same pass,
        /// because after the first call every later call returns before reaching any setup code.
        /// </summary>
        private static void InitializeStandardCATV()
        {
            // Only m_digitalCATVParams is tested, so a non-null value here is taken to mean that
            // all five sets exist; the four suffixed fields are never checked on their own. If
            // m_digitalCATVParams were set back to null while the others stayed set, the next call
            // would rebuild all five with new objects.
            if (m_digitalCATVParams != null)
            {
                return;
            }

            // Each set gets its own RadioStdDependentParams instance and its own newly allocated
            // arrays. Editing an array in one set therefore never changes another set; arrays are
            // shared only between the BTS and MS names inside a single set.
            m_digitalCATVParams = new RadioStdDependentParams();
            // All four annex objects are created before any property is filled, so from here on
            // all five fields are non-null even while their properties are still unset.
            m_digitalCATVParams_J83A = new RadioStdDependentParams();
            m_digitalCATVParams_J83B_64QAM = new RadioStdDependentParams();
            m_digitalCATVParams_J83B_256QAM = new RadioStdDependentParams();
            m_digitalCATVParams_J83C = new RadioStdDependentParams();

            // DOCSIS 3.0 SPECIFIC PARAMETERS             
            m_digitalCATVParams.MeasType = RefType.minPower;
            // Each Chan* array holds two entries, and every set keeps that length, so code that
            // indexes them by the same position reads matching settings. This set integrates over
            // 8 MHz inside a 10 MHz span, which leaves 2 MHz of the span outside the integration
            // band.
            m_digitalCATVParams.ChanIntegBW = new double[] { 8000000, 8000000 };
            m_digitalCATVParams.ChanSpan = new double[] { 10000000, 10000000 };
            // The two channel entries differ only in sweep time; every other Chan* pair in this
            // set holds equal values. These two sweep times are reused unchanged in all five sets.
            m_digitalCATVParams.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
            m_digitalCATVParams.ChanSweepTimeAuto = new bool[] { true, true };
            // Resolution bandwidth is fixed at 3.9 kHz with its Auto flag false, while video
            // bandwidth has Auto set to true. The ratio entry of 10 agrees with these values: 3900
            // × 10 = 39000, the video bandwidth assigned two lines below.
            m_digitalCATVParams.ChanResolutionBW = new double[] { 3900, 3900 };
            m_digitalCATVParams.ChanResolutionBWAuto = new bool[] { false, false };
            m_digitalCATVParams.ChanVideoBW = new double[] { 39000, 39000 };
            m_digitalCATVParams.ChanVideoBWAuto = new bool[] { true, true };
            m_digitalCATVParams.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_digitalCATVParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
            // None of these presets turns RrcFilter on. FilterAlpha still differs from set to set:
            // 0.15 here and for J83A, 0.18 for J83B 64-QAM, 0.12 for J83B 256-QAM and 0.13 for
            // J83C.
            m_digitalCATVParams.RrcFilter = false;
            m_digitalCATVParams.FilterAlpha = 0.15;
            // Segment List Offsets                        
            m_digitalCATVParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            // The view is absolute power versus frequency with view number 1, and all five sets
            // use these same view values.
            m_digitalCATVParams.ViewNumSelection = 1;
            // Channel and offsets use different detectors, RMS average for the channel and
            // UpPosPeak for the offset segments. Every set uses this same pair.
            m_digitalCATVParams.ChannelDetector = DetectorMode.RmsAverage;
            m_digitalCATVParams.OffsetDetector = DetectorMode.UpPosPeak;
            // Upstream Segments
            m_digitalCATVParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            // The enabled segments are contiguous at 3.8–4.2 MHz, 4.2–6 MHz and 6–12 MHz, and each
            // stop equals the next start. Disabled slots 4 to 6 repeat the 6–12 MHz range. For
            // example, segment 2 is 6,000,000 − 4,200,000 = 1,800,000 Hz wide.
            m_digitalCATVParams.OffsetStartFrequencyBTS = new double[] { 3800000, 4200000, 6000000, 6000000, 6000000, 6000000 };
            m_digitalCATVParams.OffsetStopFrequencyBTS = new double[] { 4200000, 6000000, 12000000, 12000000, 12000000, 12000000 };
            // The disabled slots use a sweep time of 0.001, while the three enabled slots carry
            // longer fixed values. All six sweep-time Auto flags are true.
            m_digitalCATVParams.OffsetSweepTimeBTS = new double[] { 0.0242856666666667, 0.2306316666666670, 0.2428384000000000, 0.001, 0.001, 0.001 };
            m_digitalCATVParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            // As in the channel block, each segment fixes RBW at 3.9 kHz with Auto false and sets
            // VBW to 39 kHz with Auto true. That matches the VBW/RBW ratio of 10 given for every
            // slot.
            m_digitalCATVParams.OffsetResolutionBWBTS = new double[] { 3900, 3900, 3900, 3900, 3900, 3900 };
            m_digitalCATVParams.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams.OffsetVideoBWBTS = new double[] { 39000, 39000, 39000, 39000, 39000, 39000 };
            m_digitalCATVParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            // OffsetMeasBW is the only integer array in the segment list, and it holds 1 in each
            // slot.
            m_digitalCATVParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            // Absolute limits start and stop at 50 in every slot, so each segment has a flat
            // limit. The relative limits below are 0 everywhere, and none of the limit Auto flags
            // is set.
            m_digitalCATVParams.OffsetLimitAbsStartBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams.OffsetLimitAbsStopBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams.OffsetLimitRelStartBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams.OffsetLimitRelStopBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Downstream Segments - same as upstream (BTS)
            m_digitalCATVParams.OffsetStateMS = m_digitalCATVParams.OffsetStateBTS;
            m_digitalCATVParams.OffsetStartFrequencyMS = m_digitalCATVParams.OffsetStartFrequencyBTS;
            m_digitalCATVParams.OffsetStopFrequencyMS = m_digitalCATVParams.OffsetStopFrequencyBTS;
            m_digitalCATVParams.OffsetSweepTimeMS = m_digitalCATVParams.OffsetSweepTimeBTS;
            m_digitalCATVParams.OffsetSweepTimeAutoMS = m_digitalCATVParams.OffsetSweepTimeAutoBTS;
            m_digitalCATVParams.OffsetResolutionBWMS = m_digitalCATVParams.OffsetResolutionBWBTS;
            m_digitalCATVParams.OffsetResolutionBWAutoMS = m_digitalCATVParams.OffsetResolutionBWAutoBTS;
            m_digitalCATVParams.OffsetVideoBWMS = m_digitalCATVParams.OffsetVideoBWBTS;
            m_digitalCATVParams.OffsetVideoBWAutoMS = m_digitalCATVParams.OffsetVideoBWAutoBTS;
            m_digitalCATVParams.OffsetVbwRbwRatioMS = m_digitalCATVParams.OffsetVbwRbwRatioBTS;
            m_digitalCATVParams.OffsetMeasBWMS = m_digitalCATVParams.OffsetMeasBWBTS;
            m_digitalCATVParams.OffsetLimitAbsStartMS = m_digitalCATVParams.OffsetLimitAbsStartBTS;
            m_digitalCATVParams.OffsetLimitAbsStopMS = m_digitalCATVParams.OffsetLimitAbsStopBTS;
            m_digitalCATVParams.OffsetLimitAbsStopAutoMS = m_digitalCATVParams.OffsetLimitAbsStopAutoBTS;
            m_digitalCATVParams.OffsetLimitRelStartMS = m_digitalCATVParams.OffsetLimitRelStartBTS;
            m_digitalCATVParams.OffsetLimitRelStopMS = m_digitalCATVParams.OffsetLimitRelStopBTS;
            m_digitalCATVParams.OffsetLimitRelStopAutoMS = m_digitalCATVParams.OffsetLimitRelStopAutoBTS;
            // Defaults
            m_digitalCATVParams.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor };
            // This line must come after the BTS mask assignment because it copies the reference.
            // If it were moved above that assignment, MS would keep the property's earlier value
            // instead of the new mask.
            m_digitalCATVParams.OffsetLimitFailMaskMS = m_digitalCATVParams.OffsetLimitFailMaskBTS;

            // ANNEX A (J83A-DVB) SPECIFIC PARAMETERS
            m_digitalCATVParams_J83A.MeasType = RefType.minPower;
            // J83A repeats the general set value for value, including the 8 MHz integration
            // bandwidth and alpha 0.15. Only the object and its arrays are separate.
            m_digitalCATVParams_J83A.ChanIntegBW = new double[] { 8000000, 8000000 };
            m_digitalCATVParams_J83A.ChanSpan = new double[] { 10000000, 10000000 };
            m_digitalCATVParams_J83A.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
            m_digitalCATVParams_J83A.ChanSweepTimeAuto = new bool[] { true, true };
            m_digitalCATVParams_J83A.ChanResolutionBW = new double[] { 3900, 3900 };
            m_digitalCATVParams_J83A.ChanResolutionBWAuto = new bool[] { false, false };
            m_digitalCATVParams_J83A.ChanVideoBW = new double[] { 39000, 39000 };
            m_digitalCATVParams_J83A.ChanVideoBWAuto = new bool[] { true, true };
            m_digitalCATVParams_J83A.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_digitalCATVParams_J83A.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_digitalCATVParams_J83A.RrcFilter = false;            // Normative section A.5.2.1
            m_digitalCATVParams_J83A.FilterAlpha = 0.15;           // Normative section A.5.2.1
            // Segment List Offsets                        
            m_digitalCATVParams_J83A.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_digitalCATVParams_J83A.ViewNumSelection = 1;
            m_digitalCATVParams_J83A.ChannelDetector = DetectorMode.RmsAverage;
            m_digitalCATVParams_J83A.OffsetDetector = DetectorMode.UpPosPeak;
            // Upstream Segments
            m_digitalCATVParams_J83A.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_digitalCATVParams_J83A.OffsetStartFrequencyBTS = new double[] { 3800000, 4200000, 6000000, 6000000, 6000000, 6000000 };
            m_digitalCATVParams_J83A.OffsetStopFrequencyBTS = new double[] { 4200000, 6000000, 12000000, 12000000, 12000000, 12000000 };
            m_digitalCATVParams_J83A.OffsetSweepTimeBTS = new double[] { 0.0242856666666667, 0.2306316666666670, 0.2428384000000000, 0.001, 0.001, 0.001 };
            m_digitalCATVParams_J83A.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83A.OffsetResolutionBWBTS = new double[] { 3900, 3900, 3900, 3900, 3900, 3900 };
            m_digitalCATVParams_J83A.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83A.OffsetVideoBWBTS = new double[] { 39000, 39000, 39000, 39000, 39000, 39000 };
            m_digitalCATVParams_J83A.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83A.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            m_digitalCATVParams_J83A.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            m_digitalCATVParams_J83A.OffsetLimitAbsStartBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83A.OffsetLimitAbsStopBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83A.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83A.OffsetLimitRelStartBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83A.OffsetLimitRelStopBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83A.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Downstream Segments (MS)
            m_digitalCATVParams_J83A.OffsetStateMS = m_digitalCATVParams_J83A.OffsetStateBTS;
            m_digitalCATVParams_J83A.OffsetStartFrequencyMS = m_digitalCATVParams_J83A.OffsetStartFrequencyBTS;
            m_digitalCATVParams_J83A.OffsetStopFrequencyMS = m_digitalCATVParams_J83A.OffsetStopFrequencyBTS;
            m_digitalCATVParams_J83A.OffsetSweepTimeMS = m_digitalCATVParams_J83A.OffsetSweepTimeBTS;
            m_digitalCATVParams_J83A.OffsetSweepTimeAutoMS = m_digitalCATVParams_J83A.OffsetSweepTimeAutoBTS;
            m_digitalCATVParams_J83A.OffsetResolutionBWMS = m_digitalCATVParams_J83A.OffsetResolutionBWBTS;
            m_digitalCATVParams_J83A.OffsetResolutionBWAutoMS = m_digitalCATVParams_J83A.OffsetResolutionBWAutoBTS;
            m_digitalCATVParams_J83A.OffsetVideoBWMS = m_digitalCATVParams_J83A.OffsetVideoBWBTS;
            m_digitalCATVParams_J83A.OffsetVideoBWAutoMS = m_digitalCATVParams_J83A.OffsetVideoBWAutoBTS;
            m_digitalCATVParams_J83A.OffsetVbwRbwRatioMS = m_digitalCATVParams_J83A.OffsetVbwRbwRatioBTS;
            m_digitalCATVParams_J83A.OffsetMeasBWMS = m_digitalCATVParams_J83A.OffsetMeasBWBTS;
            m_digitalCATVParams_J83A.OffsetLimitAbsStartMS = m_digitalCATVParams_J83A.OffsetLimitAbsStartBTS;
            m_digitalCATVParams_J83A.OffsetLimitAbsStopMS = m_digitalCATVParams_J83A.OffsetLimitAbsStopBTS;
            m_digitalCATVParams_J83A.OffsetLimitAbsStopAutoMS = m_digitalCATVParams_J83A.OffsetLimitAbsStopAutoBTS;
            m_digitalCATVParams_J83A.OffsetLimitRelStartMS = m_digitalCATVParams_J83A.OffsetLimitRelStartBTS;
            m_digitalCATVParams_J83A.OffsetLimitRelStopMS = m_digitalCATVParams_J83A.OffsetLimitRelStopBTS;
            m_digitalCATVParams_J83A.OffsetLimitRelStopAutoMS = m_digitalCATVParams_J83A.OffsetLimitRelStopAutoBTS;
            // Defaults 
            m_digitalCATVParams_J83A.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor };
            m_digitalCATVParams_J83A.OffsetLimitFailMaskMS = m_digitalCATVParams_J83A.OffsetLimitFailMaskBTS;

            // ANNEX B (J83B-ITU) SPECIFIC PARAMETERS
            // "TRANSMISSION TEST PARAMETERS" for 64-QAM from Section 7.3.8
            m_digitalCATVParams_J83B_64QAM.MeasType = RefType.minPower;
            // Both J83B sets narrow the integration bandwidth to 6 MHz and keep the 10 MHz span.
            // That leaves 4 MHz of the span outside the integration band, compared with 2 MHz for
            // the two 8 MHz sets.
            m_digitalCATVParams_J83B_64QAM.ChanIntegBW = new double[] { 6000000, 6000000 };
            m_digitalCATVParams_J83B_64QAM.ChanSpan = new double[] { 10000000, 10000000 };
            m_digitalCATVParams_J83B_64QAM.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
            m_digitalCATVParams_J83B_64QAM.ChanSweepTimeAuto = new bool[] { true, true };
            m_digitalCATVParams_J83B_64QAM.ChanResolutionBW = new double[] { 3900, 3900 };
            m_digitalCATVParams_J83B_64QAM.ChanResolutionBWAuto = new bool[] { false, false };
            m_digitalCATVParams_J83B_64QAM.ChanVideoBW = new double[] { 39000, 39000 };
            m_digitalCATVParams_J83B_64QAM.ChanVideoBWAuto = new bool[] { true, true };
            m_digitalCATVParams_J83B_64QAM.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_digitalCATVParams_J83B_64QAM.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_digitalCATVParams_J83B_64QAM.RrcFilter = false;          // Normative section B.6.2.11
            m_digitalCATVParams_J83B_64QAM.FilterAlpha = 0.18;         // Normative section B.6.2.11
            // Segment List Offsets                        
            m_digitalCATVParams_J83B_64QAM.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_digitalCATVParams_J83B_64QAM.ViewNumSelection = 1;
            m_digitalCATVParams_J83B_64QAM.ChannelDetector = DetectorMode.RmsAverage;
            m_digitalCATVParams_J83B_64QAM.OffsetDetector = DetectorMode.UpPosPeak;
            // Upstream Segments
            m_digitalCATVParams_J83B_64QAM.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_digitalCATVParams_J83B_64QAM.OffsetStartFrequencyBTS = new double[] { 3800000, 4200000, 6000000, 6000000, 6000000, 6000000 };
            m_digitalCATVParams_J83B_64QAM.OffsetStopFrequencyBTS = new double[] { 4200000, 6000000, 12000000, 12000000, 12000000, 12000000 };
            m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeBTS = new double[] { 0.0242856666666667, 0.2306316666666670, 0.2428384000000000, 0.001, 0.001, 0.001 };
            m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWBTS = new double[] { 3900, 3900, 3900, 3900, 3900, 3900 };
            m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83B_64QAM.OffsetVideoBWBTS = new double[] { 39000, 39000, 39000, 39000, 39000, 39000 };
            m_digitalCATVParams_J83B_64QAM.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83B_64QAM.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            m_digitalCATVParams_J83B_64QAM.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStartBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStartBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Downstream Segments (MS)
            m_digitalCATVParams_J83B_64QAM.OffsetStateMS = m_digitalCATVParams_J83B_64QAM.OffsetStateBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetStartFrequencyMS = m_digitalCATVParams_J83B_64QAM.OffsetStartFrequencyBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetStopFrequencyMS = m_digitalCATVParams_J83B_64QAM.OffsetStopFrequencyBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeMS = m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeAutoMS = m_digitalCATVParams_J83B_64QAM.OffsetSweepTimeAutoBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWMS = m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWAutoMS = m_digitalCATVParams_J83B_64QAM.OffsetResolutionBWAutoBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetVideoBWMS = m_digitalCATVParams_J83B_64QAM.OffsetVideoBWBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetVideoBWAutoMS = m_digitalCATVParams_J83B_64QAM.OffsetVideoBWAutoBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetVbwRbwRatioMS = m_digitalCATVParams_J83B_64QAM.OffsetVbwRbwRatioBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetMeasBWMS = m_digitalCATVParams_J83B_64QAM.OffsetMeasBWBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStartMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStartBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopAutoMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitAbsStopAutoBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStartMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStartBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopBTS;
            m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopAutoMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitRelStopAutoBTS;
            // Defaults 
            m_digitalCATVParams_J83B_64QAM.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor };
            // As before, this line must follow the BTS mask assignment so that the shared
            // reference is the new array.
            m_digitalCATVParams_J83B_64QAM.OffsetLimitFailMaskMS = m_digitalCATVParams_J83B_64QAM.OffsetLimitFailMaskBTS;

            // "TRANSMISSION TEST PARAMETERS" for 256-QAM from Section 7.3.8
            m_digitalCATVParams_J83B_256QAM.MeasType = RefType.minPower;
            // The 256-QAM set matches the 64-QAM set in every field except FilterAlpha, which is
            // 0.12 here against 0.18 there.
            m_digitalCATVParams_J83B_256QAM.ChanIntegBW = new double[] { 6000000, 6000000 };
            m_digitalCATVParams_J83B_256QAM.ChanSpan = new double[] { 10000000, 10000000 };
            m_digitalCATVParams_J83B_256QAM.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
            m_digitalCATVParams_J83B_256QAM.ChanSweepTimeAuto = new bool[] { true, true };
            m_digitalCATVParams_J83B_256QAM.ChanResolutionBW = new double[] { 3900, 3900 };
            m_digitalCATVParams_J83B_256QAM.ChanResolutionBWAuto = new bool[] { false, false };
            m_digitalCATVParams_J83B_256QAM.ChanVideoBW = new double[] { 39000, 39000 };
            m_digitalCATVParams_J83B_256QAM.ChanVideoBWAuto = new bool[] { true, true };
            m_digitalCATVParams_J83B_256QAM.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_digitalCATVParams_J83B_256QAM.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_digitalCATVParams_J83B_256QAM.RrcFilter = false;        // Normative section B.6.2.11
            m_digitalCATVParams_J83B_256QAM.FilterAlpha = 0.12;       // Normative section B.6.2.11
            // Segment List Offsets                        
            m_digitalCATVParams_J83B_256QAM.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_digitalCATVParams_J83B_256QAM.ViewNumSelection = 1;
            m_digitalCATVParams_J83B_256QAM.ChannelDetector = DetectorMode.RmsAverage;
            m_digitalCATVParams_J83B_256QAM.OffsetDetector = DetectorMode.UpPosPeak;
            // Upstream Segments
            m_digitalCATVParams_J83B_256QAM.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_digitalCATVParams_J83B_256QAM.OffsetStartFrequencyBTS = new double[] { 3800000, 4200000, 6000000, 6000000, 6000000, 6000000 };
            m_digitalCATVParams_J83B_256QAM.OffsetStopFrequencyBTS = new double[] { 4200000, 6000000, 12000000, 12000000, 12000000, 12000000 };
            m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeBTS = new double[] { 0.0242856666666667, 0.2306316666666670, 0.2428384000000000, 0.001, 0.001, 0.001 };
            m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWBTS = new double[] { 3900, 3900, 3900, 3900, 3900, 3900 };
            m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83B_256QAM.OffsetVideoBWBTS = new double[] { 39000, 39000, 39000, 39000, 39000, 39000 };
            m_digitalCATVParams_J83B_256QAM.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83B_256QAM.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            m_digitalCATVParams_J83B_256QAM.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStartBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStartBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Downstream Segments (MS)
            m_digitalCATVParams_J83B_256QAM.OffsetStateMS = m_digitalCATVParams_J83B_256QAM.OffsetStateBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetStartFrequencyMS = m_digitalCATVParams_J83B_256QAM.OffsetStartFrequencyBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetStopFrequencyMS = m_digitalCATVParams_J83B_256QAM.OffsetStopFrequencyBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeMS = m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeAutoMS = m_digitalCATVParams_J83B_256QAM.OffsetSweepTimeAutoBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWMS = m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWAutoMS = m_digitalCATVParams_J83B_256QAM.OffsetResolutionBWAutoBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetVideoBWMS = m_digitalCATVParams_J83B_256QAM.OffsetVideoBWBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetVideoBWAutoMS = m_digitalCATVParams_J83B_256QAM.OffsetVideoBWAutoBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetVbwRbwRatioMS = m_digitalCATVParams_J83B_256QAM.OffsetVbwRbwRatioBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetMeasBWMS = m_digitalCATVParams_J83B_256QAM.OffsetMeasBWBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStartMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStartBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopAutoMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitAbsStopAutoBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStartMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStartBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopBTS;
            m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopAutoMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitRelStopAutoBTS;
            // Defaults 
            m_digitalCATVParams_J83B_256QAM.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor };
            m_digitalCATVParams_J83B_256QAM.OffsetLimitFailMaskMS = m_digitalCATVParams_J83B_256QAM.OffsetLimitFailMaskBTS;

            // ANNEX B.8.1 (J83C-ANSI) SPECIFIC PARAMETERS
            m_digitalCATVParams_J83C.MeasType = RefType.minPower;
            // Normative section B.1
            m_digitalCATVParams_J83C.ChanIntegBW = new double[] { 6000000, 6000000 };
            // J83C takes the 6 MHz integration bandwidth of the J83B sets, together with the
            // shared 10 MHz span and channel sweep times.
            m_digitalCATVParams_J83C.ChanSpan = new double[] { 10000000, 10000000 };
            m_digitalCATVParams_J83C.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
            m_digitalCATVParams_J83C.ChanSweepTimeAuto = new bool[] { true, true };
            m_digitalCATVParams_J83C.ChanResolutionBW = new double[] { 3900, 3900 };
            m_digitalCATVParams_J83C.ChanResolutionBWAuto = new bool[] { false, false };
            m_digitalCATVParams_J83C.ChanVideoBW = new double[] { 39000, 39000 };
            m_digitalCATVParams_J83C.ChanVideoBWAuto = new bool[] { true, true };
            m_digitalCATVParams_J83C.ChanVbwRbwRatio = new double[] { 10, 10 };
            m_digitalCATVParams_J83C.ChanVbwRbwRatioAuto = new bool[] { false, false };
            m_digitalCATVParams_J83C.RrcFilter = false;          // Normative section B.1
            m_digitalCATVParams_J83C.FilterAlpha = 0.13;          // Normative section B.1
            // Segment List Offsets                        
            m_digitalCATVParams_J83C.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            m_digitalCATVParams_J83C.ViewNumSelection = 1;
            m_digitalCATVParams_J83C.ChannelDetector = DetectorMode.RmsAverage;
            m_digitalCATVParams_J83C.OffsetDetector = DetectorMode.UpPosPeak;
            // Upstream Segments
            m_digitalCATVParams_J83C.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
            m_digitalCATVParams_J83C.OffsetStartFrequencyBTS = new double[] { 3800000, 4200000, 6000000, 6000000, 6000000, 6000000 };
            m_digitalCATVParams_J83C.OffsetStopFrequencyBTS = new double[] { 4200000, 6000000, 12000000, 12000000, 12000000, 12000000 };
            m_digitalCATVParams_J83C.OffsetSweepTimeBTS = new double[] { 0.0242856666666667, 0.2306316666666670, 0.2428384000000000, 0.001, 0.001, 0.001 };
            m_digitalCATVParams_J83C.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83C.OffsetResolutionBWBTS = new double[] { 3900, 3900, 3900, 3900, 3900, 3900 };
            m_digitalCATVParams_J83C.OffsetResolutionBWAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83C.OffsetVideoBWBTS = new double[] { 39000, 39000, 39000, 39000, 39000, 39000 };
            m_digitalCATVParams_J83C.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
            m_digitalCATVParams_J83C.OffsetVbwRbwRatioBTS = new double[] { 10, 10, 10, 10, 10, 10 };
            m_digitalCATVParams_J83C.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
            m_digitalCATVParams_J83C.OffsetLimitAbsStartBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83C.OffsetLimitAbsStopBTS = new double[] { 50, 50, 50, 50, 50, 50 };
            m_digitalCATVParams_J83C.OffsetLimitAbsStopAutoBTS = new bool[] { false, false, false, false, false, false };
            m_digitalCATVParams_J83C.OffsetLimitRelStartBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83C.OffsetLimitRelStopBTS = new double[] { 0, 0, 0, 0, 0, 0 };
            m_digitalCATVParams_J83C.OffsetLimitRelStopAutoBTS = new bool[] { false, false, false, false, false, false };
            // Downstream Segments (MS)            
            m_digitalCATVParams_J83C.OffsetStateMS = m_digitalCATVParams_J83C.OffsetStateBTS;
            m_digitalCATVParams_J83C.OffsetStartFrequencyMS = m_digitalCATVParams_J83C.OffsetStartFrequencyBTS;
            m_digitalCATVParams_J83C.OffsetStopFrequencyMS = m_digitalCATVParams_J83C.OffsetStopFrequencyBTS;
            m_digitalCATVParams_J83C.OffsetSweepTimeMS = m_digitalCATVParams_J83C.OffsetSweepTimeBTS;
            m_digitalCATVParams_J83C.OffsetSweepTimeAutoMS = m_digitalCATVParams_J83C.OffsetSweepTimeAutoBTS;
            m_digitalCATVParams_J83C.OffsetResolutionBWMS = m_digitalCATVParams_J83C.OffsetResolutionBWBTS;
            m_digitalCATVParams_J83C.OffsetResolutionBWAutoMS = m_digitalCATVParams_J83C.OffsetResolutionBWAutoBTS;
            m_digitalCATVParams_J83C.OffsetVideoBWMS = m_digitalCATVParams_J83C.OffsetVideoBWBTS;
            m_digitalCATVParams_J83C.OffsetVideoBWAutoMS = m_digitalCATVParams_J83C.OffsetVideoBWAutoBTS;
            m_digitalCATVParams_J83C.OffsetVbwRbwRatioMS = m_digitalCATVParams_J83C.OffsetVbwRbwRatioBTS;
            m_digitalCATVParams_J83C.OffsetMeasBWMS = m_digitalCATVParams_J83C.OffsetMeasBWBTS;
            m_digitalCATVParams_J83C.OffsetLimitAbsStartMS = m_digitalCATVParams_J83C.OffsetLimitAbsStartBTS;
            m_digitalCATVParams_J83C.OffsetLimitAbsStopMS = m_digitalCATVParams_J83C.OffsetLimitAbsStopBTS;
            m_digitalCATVParams_J83C.OffsetLimitAbsStopAutoMS = m_digitalCATVParams_J83C.OffsetLimitAbsStopAutoBTS;
            m_digitalCATVParams_J83C.OffsetLimitRelStartMS = m_digitalCATVParams_J83C.OffsetLimitRelStartBTS;
            m_digitalCATVParams_J83C.OffsetLimitRelStopMS = m_digitalCATVParams_J83C.OffsetLimitRelStopBTS;
            m_digitalCATVParams_J83C.OffsetLimitRelStopAutoMS = m_digitalCATVParams_J83C.OffsetLimitRelStopAutoBTS;
            // Defaults 
            m_digitalCATVParams_J83C.OffsetLimitFailMaskBTS = new System.Enum[] { FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor, FailMask.AbsSysFloor };
            m_digitalCATVParams_J83C.OffsetLimitFailMaskMS = m_digitalCATVParams_J83C.OffsetLimitFailMaskBTS;
        }
    }
}
