/*
 * Builds two cached tables of measurement defaults, one for the "none" standard and one for WCDMA,
 * each a RadioStdDependentParams held in a static field. Each initializer returns early once its
 * field is set, so repeated calls keep the first object and never rebuild it. Channel settings are
 * two-element arrays and offset settings are six-element arrays, one entry per offset row, in BTS
 * and MS variants. The none table reuses its BTS arrays for MS by reference. The WCDMA table gives
 * MS its own arrays for most settings.
 */
using System;
using Psa = BriroDor.MAC.PhysicsEnums;
using MacSem = BriroDor.MAC.Sem;

namespace BriroDor.Measurements.Sem
{
  public static partial class RadioStandardOnSem
  {
    /// <summary>
    /// Fills m_noneParams on first call only, so later calls return without rebuilding it.
    /// </summary>
    static void InitializeStandardNone()
    {
      // Because of this guard, changing a default below has no effect once the table exists;
      // callers keep the object built on the first call.
      if (m_noneParams != null)
        return;

      m_noneParams = new RadioStdDependentParams();

      m_noneParams.MeasType = MacSem.RefType.Channel;

      m_noneParams.ChanIntegBW = new double[]         {3.84e6,  3.84e6 };
      m_noneParams.ChanSpan = new double[]            {5e6,  5e6 };
      m_noneParams.ChanSweepTime = new double[]       {1.01e-3, 1.01e-3 };
      m_noneParams.ChanSweepTimeAuto = new bool[]     {true, true };
      m_noneParams.ChanResolutionBW = new double[]    {100e3,  100e3 };
      m_noneParams.ChanResolutionBWAuto = new bool[]  {false, false };
      m_noneParams.ChanVideoBW = new double[]         {100e3,  100e3 };
      m_noneParams.ChanVideoBWAuto = new bool[]       {true,  true };
      // The ratio 1 matches the two bandwidth pairs above: 100e3 resolution times 1 gives the
      // 100e3 video bandwidth.
      m_noneParams.ChanVbwRbwRatio = new double[]     {1,  1 };
      m_noneParams.ChanVbwRbwRatioAuto = new bool[]   {false, false };
      m_noneParams.RrcFilter = false;
      m_noneParams.FilterAlpha = 0.22;

      m_noneParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
      m_noneParams.ViewNumSelection = 1;

      m_noneParams.ChannelDetector = Psa.DetectorMode.RosAvg;
      m_noneParams.OffsetDetector = Psa.DetectorMode.PosPeak;

      // Every offset array below has six entries and is indexed by row; a row's values sit at the
      // same index across all arrays. The sixth row is switched off here.
      m_noneParams.OffsetStateBTS = new bool[]        {true,   true,   true,  true, true, false };
      // Start and stop frequencies form contiguous bands: each stop equals the next row's start,
      // e.g. 2.515e6 to 2.715e6, then 2.715e6 to 3.515e6, up to 15e6.
      m_noneParams.OffsetStartFrequencyBTS = new double[]        {2.515e6,  2.715e6,   3.515e6,  4e6,  8e6,  12.5e6 };
      m_noneParams.OffsetStopFrequencyBTS = new double[]         {2.715e6,  3.515e6,   4.000e6,  8e6,  12.5e6, 15e6 };
      m_noneParams.OffsetSweepTimeBTS = new double[]             {17.3e-3, 69.3e-3,  4.2026666666666666666666666666667e-2, 1e-3,  1e-3,  1e-3 };
      m_noneParams.OffsetSweepTimeAutoBTS = new bool[]           {true,   true,   true,  true, true,  true };
      m_noneParams.OffsetResolutionBWBTS = new double[]          {30e3,   30e3,   30e3,  1e6,  1e6,   1e6 };
      m_noneParams.OffsetResolutionBWAutoBTS = new bool[]        {false, false,  false, false,false, false };
      m_noneParams.OffsetVideoBWBTS = new double[]               {300,    300,    300,   10e3, 10e3,  10e3 };
      m_noneParams.OffsetVideoBWAutoBTS = new bool[]             {true,  true,  true,   true,  true, true  };
      // Each video bandwidth equals resolution bandwidth times this ratio: 30e3 × 0.01 = 300 and
      // 1e6 × 0.01 = 10e3.
      m_noneParams.OffsetVbwRbwRatioBTS = new double[]           {0.01,   0.01,   0.01,  0.01, 0.01,  0.01 };
      m_noneParams.OffsetMeasBWBTS = new int[]                   {1,      1,      1,     1,    1,     1 };
      // Where the matching StopAuto entry is true, the stop limit equals the start limit in these
      // tables. Only row two, which is false, slopes from -14.0 to -26.0.
      m_noneParams.OffsetLimitAbsStartBTS = new double[]         {-14.0, -14.0,   -26.0, -13.0, -13.0,  -13.0 };
      m_noneParams.OffsetLimitAbsStopBTS = new double[]          {-14.0, -26.0,   -26.0, -13.0, -13.0,  -13.0 };
      m_noneParams.OffsetLimitAbsStopAutoBTS = new bool[]        {true,   false,  true,  true,  true,   true };
      m_noneParams.OffsetLimitRelStartBTS = new double[]         {-30.0, -30.0,   -30.0, -30.0, -30.0,  -30.0 };
      m_noneParams.OffsetLimitRelStopBTS = new double[]          {-30.0, -30.0,   -30.0, -30.0, -30.0,  -30.0 };
      m_noneParams.OffsetLimitRelStopAutoBTS = new bool[]        {true,  true,    true,  true,  true,   true };

      // These assignments copy array references, not contents. Writing an element through an MS
      // field also changes the BTS value, and the reverse also holds.
      m_noneParams.OffsetStateMS = m_noneParams.OffsetStateBTS;
      m_noneParams.OffsetStartFrequencyMS = m_noneParams.OffsetStartFrequencyBTS;
      m_noneParams.OffsetStopFrequencyMS = m_noneParams.OffsetStopFrequencyBTS;
      m_noneParams.OffsetSweepTimeMS = m_noneParams.OffsetSweepTimeBTS;
      m_noneParams.OffsetSweepTimeAutoMS = m_noneParams.OffsetSweepTimeAutoBTS;
      m_noneParams.OffsetResolutionBWMS = m_noneParams.OffsetResolutionBWBTS;
      m_noneParams.OffsetResolutionBWAutoMS = m_noneParams.OffsetResolutionBWAutoBTS;
      m_noneParams.OffsetVideoBWMS = m_noneParams.OffsetVideoBWBTS;
      m_noneParams.OffsetVideoBWAutoMS = m_noneParams.OffsetVideoBWAutoBTS;
      m_noneParams.OffsetVbwRbwRatioMS = m_noneParams.OffsetVbwRbwRatioBTS;
      m_noneParams.OffsetMeasBWMS = m_noneParams.OffsetMeasBWBTS;
      m_noneParams.OffsetLimitAbsStartMS = m_noneParams.OffsetLimitAbsStartBTS;
      m_noneParams.OffsetLimitAbsStopMS = m_noneParams.OffsetLimitAbsStopBTS;
      m_noneParams.OffsetLimitAbsStopAutoMS = m_noneParams.OffsetLimitAbsStopAutoBTS;
      m_noneParams.OffsetLimitRelStartMS = m_noneParams.OffsetLimitRelStartBTS;
      m_noneParams.OffsetLimitRelStopMS = m_noneParams.OffsetLimitRelStopBTS;
      m_noneParams.OffsetLimitRelStopAutoMS = m_noneParams.OffsetLimitRelStopAutoBTS;

      {
        // The braces limit failsMask to this block; the array is typed Enum[] and holds FailMask
        // values.
        Enum[] failsMask;
        failsMask = new Enum[6];
        for (int i = 0; i < failsMask.Length; ++i)
          failsMask[i] = MacSem.FailMask.BackwardMask;

        m_noneParams.OffsetLimitFailMaskBTS = failsMask;
        // Both fail-mask fields point to the same array, so all six rows of both variants use
        // BackwardMask.
        m_noneParams.OffsetLimitFailMaskMS = m_noneParams.OffsetLimitFailMaskBTS;
      }
    }

    /// <summary>
    /// Fills m_wcdmaParams on first call only, in the same layout as the none table.
    /// </summary>
    static void InitializeStandardWcdma()
    {
      if (m_wcdmaParams != null)
        return;

      m_wcdmaParams = new RadioStdDependentParams();

      m_wcdmaParams.MeasType = MacSem.RefType.Channel;

      m_wcdmaParams.ChanIntegBW = new double[]         {3.84e6,  3.84e6 };
      m_wcdmaParams.ChanSpan = new double[]            {5e6,  5e6 };
      // Compared with the none table, the channel sweep time, the 75e3 bandwidths and the enabled
      // RRC filter differ; the integration bandwidth and span are the same.
      m_wcdmaParams.ChanSweepTime = new double[]       {1.41e-3, 1.41e-3 };
      m_wcdmaParams.ChanSweepTimeAuto = new bool[]     {true, true };
      m_wcdmaParams.ChanResolutionBW = new double[]    {75e3,  75e3 };
      m_wcdmaParams.ChanResolutionBWAuto = new bool[]  {false, false };
      m_wcdmaParams.ChanVideoBW = new double[]         {75e3,  75e3 };
      m_wcdmaParams.ChanVideoBWAuto = new bool[]       {true,  true };
      m_wcdmaParams.ChanVbwRbwRatio = new double[]     {1,  1 };
      m_wcdmaParams.ChanVbwRbwRatioAuto = new bool[]   {false, false };
      m_wcdmaParams.RrcFilter = true;
      m_wcdmaParams.FilterAlpha = 0.22;


      m_wcdmaParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
      m_wcdmaParams.ViewNumSelection = 1;

      m_wcdmaParams.ChannelDetector = Psa.DetectorMode.RosAvg;
      m_wcdmaParams.OffsetDetector = Psa.DetectorMode.PosPeak;

      m_wcdmaParams.OffsetStateBTS = new bool[]        {true,   true,   true,  true, true, false };
      m_wcdmaParams.OffsetStartFrequencyBTS = new double[]        {2.515e6,  2.715e6,   3.515e6,  4e6,  8e6,  12.5e6 };
      m_wcdmaParams.OffsetStopFrequencyBTS = new double[]         {2.715e6,  3.515e6,   4.000e6,  8e6,  12.5e6, 15e6 };
      // Only the fourth row differs from the none table in timing and bandwidth. It uses 100e3
      // resolution and 1e3 video, which still keeps the 0.01 ratio, and a measurement bandwidth of
      // 10 in OffsetMeasBWBTS.
      m_wcdmaParams.OffsetSweepTimeBTS = new double[]             {17.3e-3, 69.3e-3,  4.2026666666666666666666666666667e-2,  3.821333333333333333333333333333e-2, 1e-3,  1e-3 };
      m_wcdmaParams.OffsetSweepTimeAutoBTS = new bool[]           {true,   true,   true,  true, true, true };
      m_wcdmaParams.OffsetResolutionBWBTS = new double[]          {30e3,   30e3,   30e3,  100e3,1e6,  1e6 };
      m_wcdmaParams.OffsetResolutionBWAutoBTS = new bool[]        {false, false,  false, false,  false,  false };
      m_wcdmaParams.OffsetVideoBWBTS = new double[]               {300,    300,    300,    1e3, 10e3,  10e3 };
      m_wcdmaParams.OffsetVideoBWAutoBTS = new bool[]             {true, true,  true,  true,  true,  true  };
      m_wcdmaParams.OffsetVbwRbwRatioBTS = new double[]           {0.01,   0.01,   0.01,  0.01, 0.01,  0.01 };
      m_wcdmaParams.OffsetMeasBWBTS = new int[]                   {1,      1,      1,   10,   1,   1 };
      // The BTS limits are each 1.5 above the none table's values, e.g. -12.5 against -14.0. They
      // follow the same pattern, with only row two sloping.
      m_wcdmaParams.OffsetLimitAbsStartBTS = new double[]         {-12.5,  -12.5,   -24.5, -11.5, -11.5, -11.5 };
      m_wcdmaParams.OffsetLimitAbsStopBTS = new double[]          {-12.5,  -24.5,   -24.5, -11.5, -11.5, -11.5 };
      m_wcdmaParams.OffsetLimitAbsStopAutoBTS = new bool[]        {true,   false,   true,  true, true, true };
      m_wcdmaParams.OffsetLimitRelStartBTS = new double[]         {-30,   -30,   -30,   -30, -30,  -30 };
      m_wcdmaParams.OffsetLimitRelStopBTS = new double[]          {-30,   -30,   -30,   -30, -30,  -30 };
      m_wcdmaParams.OffsetLimitRelStopAutoBTS = new bool[]        {true,  true,    true,  true, true,  true  };

      // Unlike BTS, the MS rows are not contiguous: row one stops at 3.485e6 while row two starts
      // at 4e6, and row four stops at 12e6 while row five starts at 12.5e6. Rows five and six are
      // off.
      m_wcdmaParams.OffsetStateMS = new bool[]                    {true,   true,   true,  true,   false,  false };
      m_wcdmaParams.OffsetStartFrequencyMS = new double[]         {2.515e6, 4e6,   7.5e6,   8.5e6,  12.5e6,  15e6 };
      m_wcdmaParams.OffsetStopFrequencyMS = new double[]          {3.485e6, 7.5e6,  8.5e6,   12e6,  15e6,  18e6 };
      m_wcdmaParams.OffsetSweepTimeMS = new double[]              {84.1e-3, 1e-3,    1e-3,   1.0e-3, 1e-3, 1e-3 };
      // Sweep-time auto flags, video auto flags and the VBW/RBW ratio are shared with BTS by
      // reference; the other MS settings get their own arrays.
      m_wcdmaParams.OffsetSweepTimeAutoMS = m_wcdmaParams.OffsetSweepTimeAutoBTS;
      m_wcdmaParams.OffsetResolutionBWMS = new double[]           {30e3,   1e6,   1e6,    1e6,  1e6,   1e6 };
      m_wcdmaParams.OffsetResolutionBWAutoMS = new bool[]         {false,  false, false,  false, false, false };
      m_wcdmaParams.OffsetVideoBWMS = new double[]                {300,    10e3,  10e3,   10e3,  10e3,  10e3 };
      m_wcdmaParams.OffsetVideoBWAutoMS = m_wcdmaParams.OffsetVideoBWAutoBTS;
      m_wcdmaParams.OffsetVbwRbwRatioMS = m_wcdmaParams.OffsetVbwRbwRatioBTS;
      m_wcdmaParams.OffsetMeasBWMS = new int[]                    {1,   1,   1,    1,  1,   1 };
      // All MS absolute limits are flat and auto-stopped, so start equals stop in every row.
      m_wcdmaParams.OffsetLimitAbsStartMS = new double[]          {-69.6, -54.3, -54.3, -54.3, -54.3, -54.3 };
      m_wcdmaParams.OffsetLimitAbsStopMS = new double[]           {-69.6, -54.3, -54.3, -54.3, -54.3, -54.3 };
      m_wcdmaParams.OffsetLimitAbsStopAutoMS = new bool[]         {true,  true,  true,  true,  true, true  };
      // The first three rows slope, e.g. -33.73 to -48.28, and have StopAuto false; rows four to
      // six are flat at -47.5 with StopAuto true.
      m_wcdmaParams.OffsetLimitRelStartMS = new double[]          {-33.73,-34.00,-37.5,  -47.5, -47.5, -47.5 };
      m_wcdmaParams.OffsetLimitRelStopMS = new double[]           {-48.28, -37.5, -47.5, -47.5, -47.5, -47.5 };
      m_wcdmaParams.OffsetLimitRelStopAutoMS = new bool[]         {false, false,  false,  true,  true, true  };

      {
        Enum[] failsMask;
        failsMask = new Enum[6];
        for (int i = 0; i < failsMask.Length; ++i)
          failsMask[i] = MacSem.FailMask.BackwardMask;

        // The BTS field keeps this first array; reassigning the local variable below does not
        // change it.
        m_wcdmaParams.OffsetLimitFailMaskBTS = failsMask;

        // A new array is allocated, so MS gets a separate mask set from BTS. Refilling the
        // existing array would have switched BTS to AbsAndRel as well.
        failsMask = new Enum[6];
        for (int i = 0; i < failsMask.Length; ++i)
          failsMask[i] = MacSem.FailMask.AbsAndRel;
        // MS rows use AbsAndRel while every BTS row keeps BackwardMask.
        m_wcdmaParams.OffsetLimitFailMaskMS = failsMask;
      }
    }
  }
}
