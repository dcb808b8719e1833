/*
 * Builds, once, the 8 MHz CMMB parameter set for the spectrum emission mask measurement and stores
 * it in the shared static field m_cmmbBw8MHzParams. Later calls return early, so they keep the
 * first instance and its arrays. Channel settings use two-element arrays. Offset settings use
 * six-element arrays, one entry per offset. The MS offset fields receive the very same array
 * instances as the BTS fields, so both directions share one table.
 */
#region

using System;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Interfaces;
using Agilent.TMFrameworkInternal;
using BriroDor.Measurements.Common;

#endregion

namespace BriroDor.Measurements.Sem {
  /// <summary>
  /// Static helper class for the clause(standard) specific parameters.
  /// It initialize the different constructions of each standard clause on this class.
  /// </summary>
  public static partial class RadioStandardOnSem {
    #region Private methods

    #region Standard_by_Standard

    /// <summary>Initialize the parameters set for the different standards </summary>
    private static void InitializeStandardCMMB() {
      // A non-null field means the set is already built, and returning here keeps every caller on
      // that same instance rather than replacing it.
      if (m_cmmbBw8MHzParams != null)
        return;

      // The new object is stored in the static field before its properties are filled, so the
      // field is already non-null while the assignments below run.
      m_cmmbBw8MHzParams = new RadioStdDependentParams();
      m_cmmbBw8MHzParams.MeasType = RefType.StepAuto;
      m_cmmbBw8MHzParams.ChanIntegBW = new double[] { 7.512E6, 7.512E6 };
      m_cmmbBw8MHzParams.ChanSpan = new double[] { 1.0E7, 1.0E7 };
      m_cmmbBw8MHzParams.ChanSweepTime = new double[] { 0.7834087333, 0.0034 };
      m_cmmbBw8MHzParams.ChanSweepTimeAuto = new bool[] { true, true };
      m_cmmbBw8MHzParams.ChanResolutionBW = new double[] { 3.9E3, 3.9E3 };
      m_cmmbBw8MHzParams.ChanResolutionBWAuto = new bool[] { false, false };
      // The 39E3 video bandwidth is ten times the 3.9E3 resolution bandwidth, which matches the
      // 10.0 ratio set just below.
      m_cmmbBw8MHzParams.ChanVideoBW = new double[] { 39E3, 39E3 };
      m_cmmbBw8MHzParams.ChanVideoBWAuto = new bool[] { true, true };
      m_cmmbBw8MHzParams.ChanVbwRbwRatio = new double[] { 10.0, 10.0 };
      m_cmmbBw8MHzParams.ChanVbwRbwRatioAuto = new bool[] { false, false };
      m_cmmbBw8MHzParams.RrcFilter = false;
      m_cmmbBw8MHzParams.FilterAlpha = 0.22;
      m_cmmbBw8MHzParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
      m_cmmbBw8MHzParams.ViewNumSelection = 1;
      m_cmmbBw8MHzParams.ChannelDetector = DetectorMode.Rms;
      m_cmmbBw8MHzParams.OffsetDetector = DetectorMode.Rms;

      // Only the first three of the six offsets are switched on, while the last three keep values
      // but stay disabled.
      m_cmmbBw8MHzParams.OffsetStateBTS = new bool[] { true, true, true, false, false, false };
      // The enabled offsets cover the range without gaps: 3.8 to 4.2 MHz, 4.2 to 8.0 MHz, then 8.0
      // to 12 MHz, with each stop equal to the next start.
      m_cmmbBw8MHzParams.OffsetStartFrequencyBTS = new double[] { 3.8E6, 4.2E6, 8.0E6, 6.0E6, 6.0E6, 6.0E6 };
      m_cmmbBw8MHzParams.OffsetStopFrequencyBTS = new double[] { 4.2E6, 8.0E6, 1.2E7, 1.2E7, 1.2E7, 1.2E7 };
      m_cmmbBw8MHzParams.OffsetSweepTimeBTS = new double[] { 0.02428566667, 0.2306316667, 0.2428384, 0.001, 0.001, 0.001 };
      m_cmmbBw8MHzParams.OffsetSweepTimeAutoBTS = new bool[] { true, true, true, true, true, true };
      m_cmmbBw8MHzParams.OffsetResolutionBWBTS = new double[] { 3.9E3, 3.9E3, 3.9E3, 3.9E3, 3.9E3, 3.9E3 };
      // new bool[6] yields six false entries, so resolution bandwidth stays manual for every
      // offset, as it does for the channel.
      m_cmmbBw8MHzParams.OffsetResolutionBWAutoBTS = new bool[6];
      m_cmmbBw8MHzParams.OffsetVideoBWBTS = new double[] { 39E3, 39E3, 39E3, 39E3, 39E3, 39E3 };
      m_cmmbBw8MHzParams.OffsetVideoBWAutoBTS = new bool[] { true, true, true, true, true, true };
      m_cmmbBw8MHzParams.OffsetVbwRbwRatioBTS = new double[] { 10.0, 10.0, 10.0, 10.0, 10.0, 10.0 };
      m_cmmbBw8MHzParams.OffsetMeasBWBTS = new int[] { 1, 1, 1, 1, 1, 1 };
      m_cmmbBw8MHzParams.OffsetLimitAbsStartBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
      m_cmmbBw8MHzParams.OffsetLimitAbsStopBTS = new double[] { 50.0, 50.0, 50.0, 50.0, 50.0, 50.0 };
      m_cmmbBw8MHzParams.OffsetLimitAbsStopAutoBTS = new bool[6];
      // Relative limits slope within each enabled offset and join at the boundaries. The first
      // runs from -37 to -72, the second continues from -72 to -84, and the third goes from -84 to
      // -90.
      m_cmmbBw8MHzParams.OffsetLimitRelStartBTS = new double[] { -37.0, -72.0, -84.0, -90.0, -90.0, -90.0 };
      m_cmmbBw8MHzParams.OffsetLimitRelStopBTS = new double[] { -72.0, -84.0, -90.0, -90.0, -90.0, -90.0 };
      m_cmmbBw8MHzParams.OffsetLimitRelStopAutoBTS = new bool[6];

      // These lines assign references instead of copying, so writing one element of an MS array
      // also changes the matching BTS array, and the reverse.
      m_cmmbBw8MHzParams.OffsetStateMS = m_cmmbBw8MHzParams.OffsetStateBTS;
      m_cmmbBw8MHzParams.OffsetStartFrequencyMS = m_cmmbBw8MHzParams.OffsetStartFrequencyBTS;
      m_cmmbBw8MHzParams.OffsetStopFrequencyMS = m_cmmbBw8MHzParams.OffsetStopFrequencyBTS;
      m_cmmbBw8MHzParams.OffsetSweepTimeMS = m_cmmbBw8MHzParams.OffsetSweepTimeBTS;
      m_cmmbBw8MHzParams.OffsetSweepTimeAutoMS = m_cmmbBw8MHzParams.OffsetSweepTimeAutoBTS;
      m_cmmbBw8MHzParams.OffsetResolutionBWMS = m_cmmbBw8MHzParams.OffsetResolutionBWBTS;
      m_cmmbBw8MHzParams.OffsetResolutionBWAutoMS = m_cmmbBw8MHzParams.OffsetResolutionBWAutoBTS;
      m_cmmbBw8MHzParams.OffsetVideoBWMS = m_cmmbBw8MHzParams.OffsetVideoBWBTS;
      m_cmmbBw8MHzParams.OffsetVideoBWAutoMS = m_cmmbBw8MHzParams.OffsetVideoBWAutoBTS;
      m_cmmbBw8MHzParams.OffsetVbwRbwRatioMS = m_cmmbBw8MHzParams.OffsetVbwRbwRatioBTS;
      m_cmmbBw8MHzParams.OffsetMeasBWMS = m_cmmbBw8MHzParams.OffsetMeasBWBTS;
      m_cmmbBw8MHzParams.OffsetLimitAbsStartMS = m_cmmbBw8MHzParams.OffsetLimitAbsStartBTS;
      m_cmmbBw8MHzParams.OffsetLimitAbsStopMS = m_cmmbBw8MHzParams.OffsetLimitAbsStopBTS;
      m_cmmbBw8MHzParams.OffsetLimitAbsStopAutoMS = m_cmmbBw8MHzParams.OffsetLimitAbsStopAutoBTS;
      m_cmmbBw8MHzParams.OffsetLimitRelStartMS = m_cmmbBw8MHzParams.OffsetLimitRelStartBTS;
      m_cmmbBw8MHzParams.OffsetLimitRelStopMS = m_cmmbBw8MHzParams.OffsetLimitRelStopBTS;
      m_cmmbBw8MHzParams.OffsetLimitRelStopAutoMS = m_cmmbBw8MHzParams.OffsetLimitRelStopAutoBTS;

      // Every offset gets FailMask.AlwaysPass, and the MS side shares this array in the same way
      // as the other offset fields.
      m_cmmbBw8MHzParams.OffsetLimitFailMaskBTS = new Enum[] { FailMask.AlwaysPass, FailMask.AlwaysPass, FailMask.AlwaysPass, FailMask.AlwaysPass, FailMask.AlwaysPass, FailMask.AlwaysPass };
      m_cmmbBw8MHzParams.OffsetLimitFailMaskMS = m_cmmbBw8MHzParams.OffsetLimitFailMaskBTS;
    }
    
    #endregion

    #endregion
  }
}
