/*
 * Builds three fixed sets of spectrum emission mask defaults, each a RadioStdDependentParams
 * object held in a static field: ZigBee profile 2, ZigBee profile 3 and a VMA none set. Each
 * builder follows the same order. It fills the channel settings as two-entry arrays, then the
 * six-entry per-offset arrays for the BTS side, then points every MS field at the very same BTS
 * array, and ends with the fail masks and the offset frequency definitions. The ZigBee builders
 * replace their field on every call, while the VMA builder returns early once its field is set.
 * Callers reach the VMA set through VmaStdHashtableNone, which builds it on first read and returns
 * its Table.
 */
using System;
using System.Collections;
using BriroDor.Vsa;


namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// This module puts the collection of radio standards settings accessible to
    /// SEM code running inside a single class.
    /// </summary>
    public static partial class RadioStandardOnSem
    {
        #region Radio Standard Settings

        /// <summary>
        /// Builds ZigBee profile 2 from scratch each time it runs. A new object is assigned to the
        /// field, so a reference a caller kept from an earlier call still holds the old object.
        /// Unlike InitializeVmaNoneProfile, there is no null check here.
        /// </summary>
        static void InitializeStandardZigBeeProfile2()
        {
            m_zigBeeProfile2Params = new RadioStdDependentParams();
            // The measurement reference type is set before any array is filled, and all three
            // builders in this file use the same CHANPOWER value.
            m_zigBeeProfile2Params.MeasType = BriroDor.MAC.Sem.RefType.CHANPOWER;
            //Chan
            m_zigBeeProfile2Params.ChanIntegBW =
                new double[] { 1.2e6, 1.2e6 };	// Hz
            // The two-entry channel arrays are matched by index across ChanIntegBW, ChanSpan and
            // the rest. Here the 1.2 MHz integration bandwidth sits inside a 2 MHz span, leaving
            // 0.8 MHz of the span outside it.
            m_zigBeeProfile2Params.ChanSpan =
                new double[] { 2e6, 2e6 };	// Hz
            m_zigBeeProfile2Params.ChanSweepTime =
                new double[] { 1e-3, 1e-3 };	// Sec
            m_zigBeeProfile2Params.ChanSweepTimeAuto =
                new bool[] { true, true };	// On / off
            // Resolution bandwidth is fixed at 100 kHz with its auto flag off, while video
            // bandwidth is 1 MHz with its auto flag on.
            m_zigBeeProfile2Params.ChanResolutionBW =
                new double[] { 0.1e6, 0.1e6 };
            m_zigBeeProfile2Params.ChanResolutionBWAuto =
                new bool[] { false, false };			// defaults
            m_zigBeeProfile2Params.ChanVideoBW =
                new double[] { 1e6, 1e6 };
            m_zigBeeProfile2Params.ChanVideoBWAuto =
                new bool[] { true, true };			// defaults
            // The ratio of 10 matches the fixed values above: the 1e6 video bandwidth divided by
            // the 0.1e6 resolution bandwidth gives 10. If either bandwidth changes, this ratio no
            // longer equals VBW/RBW unless it is updated as well.
            m_zigBeeProfile2Params.ChanVbwRbwRatio =
                new double[] { 10, 10 };
            m_zigBeeProfile2Params.ChanVbwRbwRatioAuto =
                new bool[] { false, false };			// defaults
            //Window			
            m_zigBeeProfile2Params.RrcFilter =
                false;						// On / Off
            // Alpha is stored as 0.05 even though RrcFilter is false, so the value is kept while
            // the filter flag is off.
            m_zigBeeProfile2Params.FilterAlpha =
                0.05;						// UI units
            //Offset
            m_zigBeeProfile2Params.ViewSelection =
               (Enum)ViewSelectionEnum.AbsPwrFreq;
            // The ViewSelection line just above is cast to System.Enum, which boxes the AbsPwrFreq
            // value; the Enum[] arrays further down hold their values boxed the same way.
            m_zigBeeProfile2Params.ViewNumSelection =
                1;     
    
            // Channel settings use an RMS detector and offset segments use Average; the same pair
            // appears in all three builders.
            m_zigBeeProfile2Params.ChannelDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Rms;
            m_zigBeeProfile2Params.OffsetDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Average;
           
            // Every offset array holds six entries, one per segment, matched by index. Only
            // segment 0 is switched on here, so of the ranges below only 1.2 MHz to 4 MHz is
            // active by default.
            m_zigBeeProfile2Params.OffsetStateBTS =
                 new bool[] { true, false, false, false, false, false };
            m_zigBeeProfile2Params.OffsetStartFrequencyBTS =
                new double[] { 1.2e6, 4e6, 12e6, 16e6 , 20e6, 24e6 };
            // Segments 0 and 1 meet at 4 MHz, and segments 1 to 5 are each 4 MHz wide; for
            // example, segment 2 runs from 12 MHz to 16 MHz and segment 5 from 24 MHz to 28 MHz.
            m_zigBeeProfile2Params.OffsetStopFrequencyBTS =
                new double[] { 4e6, 8e6, 16e6, 20e6, 24e6, 28e6};
            // Segment 0 gets a 1.4 ms sweep time, longer than the 1 ms of the other five; the
            // matching auto flags are on for all six.
            m_zigBeeProfile2Params.OffsetSweepTimeBTS =
                new double[] { 1.4e-3, 1e-3, 1e-3, 1e-3, 1e-3, 1e-3};
            m_zigBeeProfile2Params.OffsetSweepTimeAutoBTS =
                 new bool[] { true, true, true, true, true, true };
            m_zigBeeProfile2Params.OffsetResolutionBWBTS =
                new double[] { 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6};
            m_zigBeeProfile2Params.OffsetResolutionBWAutoBTS =
                 new bool[] { false, false, false, false, false, false };
            m_zigBeeProfile2Params.OffsetVideoBWBTS =
                new double[] { 1e6, 1e6, 1e6, 1e6, 1e6, 1e6 };
            m_zigBeeProfile2Params.OffsetVideoBWAutoBTS =
                new bool[] { true, true, true, true, true, true };
            m_zigBeeProfile2Params.OffsetVbwRbwRatioBTS =
                new double[] { 10, 10, 10, 10, 10, 10 };
            m_zigBeeProfile2Params.OffsetMeasBWBTS =
                new int[] { 1, 1, 1, 1, 1, 1 };
            // Absolute start and stop limits are -20 in all six segments, so start and stop values
            // are equal within every segment.
            m_zigBeeProfile2Params.OffsetLimitAbsStartBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_zigBeeProfile2Params.OffsetLimitAbsStopBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            // Stop auto flags vary by segment: for the absolute limit only segment 1 has it off,
            // and for the relative limit set further down only segment 0 has it on.
            m_zigBeeProfile2Params.OffsetLimitAbsStopAutoBTS =
                new bool[] { true, false, true, true, true, true };
            m_zigBeeProfile2Params.OffsetLimitRelStartBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_zigBeeProfile2Params.OffsetLimitRelStopBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_zigBeeProfile2Params.OffsetLimitRelStopAutoBTS =
                new bool[] { true, false, false, false, false, false };

            // MS is a copy of BTS
            m_zigBeeProfile2Params.OffsetStateMS =
               m_zigBeeProfile2Params.OffsetStateBTS;
            // Each MS field takes the BTS array reference, not a copy, because C# arrays are
            // reference types. Writing OffsetStateMS[1] = true would also change
            // OffsetStateBTS[1], so giving MS its own values means assigning a new array rather
            // than editing elements.
            m_zigBeeProfile2Params.OffsetStartFrequencyMS =
                m_zigBeeProfile2Params.OffsetStartFrequencyBTS;
            m_zigBeeProfile2Params.OffsetStopFrequencyMS =
                m_zigBeeProfile2Params.OffsetStopFrequencyBTS;
            m_zigBeeProfile2Params.OffsetSweepTimeMS =
                m_zigBeeProfile2Params.OffsetSweepTimeBTS;
            m_zigBeeProfile2Params.OffsetSweepTimeAutoMS =
                 m_zigBeeProfile2Params.OffsetSweepTimeAutoBTS;
            m_zigBeeProfile2Params.OffsetResolutionBWMS =
                m_zigBeeProfile2Params.OffsetResolutionBWBTS;
            m_zigBeeProfile2Params.OffsetResolutionBWAutoMS =
                 m_zigBeeProfile2Params.OffsetResolutionBWAutoBTS;
            m_zigBeeProfile2Params.OffsetVideoBWMS =
                m_zigBeeProfile2Params.OffsetVideoBWBTS;
            m_zigBeeProfile2Params.OffsetVideoBWAutoMS =
                m_zigBeeProfile2Params.OffsetVideoBWAutoBTS;
            m_zigBeeProfile2Params.OffsetVbwRbwRatioMS =
                m_zigBeeProfile2Params.OffsetVbwRbwRatioBTS;
            m_zigBeeProfile2Params.OffsetMeasBWMS =
                m_zigBeeProfile2Params.OffsetMeasBWBTS;
            m_zigBeeProfile2Params.OffsetLimitAbsStartMS =
                m_zigBeeProfile2Params.OffsetLimitAbsStartBTS;
            m_zigBeeProfile2Params.OffsetLimitAbsStopMS =
                m_zigBeeProfile2Params.OffsetLimitAbsStopBTS;
            m_zigBeeProfile2Params.OffsetLimitAbsStopAutoMS =
                m_zigBeeProfile2Params.OffsetLimitAbsStopAutoBTS;
            m_zigBeeProfile2Params.OffsetLimitRelStartMS =
                m_zigBeeProfile2Params.OffsetLimitRelStartBTS;
            m_zigBeeProfile2Params.OffsetLimitRelStopMS =
                m_zigBeeProfile2Params.OffsetLimitRelStopBTS;
            m_zigBeeProfile2Params.OffsetLimitRelStopAutoMS =
                m_zigBeeProfile2Params.OffsetLimitRelStopAutoBTS;

            // MS is a copy of BTS
            m_zigBeeProfile2Params.OffsetLimitFailMaskBTS =
                new Enum[] { BriroDor.MAC.Sem.FailMask.Abs_or_Rel, 
							BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
							BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel
						    };

            // The MS fail mask shares the BTS Enum[] instance in the same way; all six segments
            // use Abs_or_Rel in this profile.
            m_zigBeeProfile2Params.OffsetLimitFailMaskMS =
                m_zigBeeProfile2Params.OffsetLimitFailMaskBTS;

            // Holds two BandEdge values boxed into an Enum[]. Per the inline note, offset 0 is not
            // listed, so the first element belongs to the segment after the reference channel.
            m_zigBeeProfile2Params.OffsetFreqDefineArray =
                 new Enum[]
                 {
					 //Skipped offset0 - reference channel 
					
					//next segments
				   BriroDor.Types.OffsetFreqDefineType.BandEdge, 
				   BriroDor.Types.OffsetFreqDefineType.BandEdge
                 };
        }

        /// <summary>
        /// ZigBee standard profile 3, set to default values.
        /// </summary>
        static void InitializeStandardZigBeeProfile3()
        {
            // Builds profile 3 in the same order as profile 2 and again replaces the field on
            // every call. It differs in the narrower channel, the tighter offset grid, the
            // absolute limit values and an absolute-only fail mask.
            m_zigBeeProfile3Params = new RadioStdDependentParams();
            m_zigBeeProfile3Params.MeasType = BriroDor.MAC.Sem.RefType.CHANPOWER;
            //Chan
            m_zigBeeProfile3Params.ChanIntegBW =
            new double[] { 0.6e6, 0.6e6 };	// Hz
            // The 0.6 MHz integration bandwidth and 1 MHz span are half of profile 2's 1.2 MHz and
            // 2 MHz.
            m_zigBeeProfile3Params.ChanSpan =
                new double[] { 1e6, 1e6 };	// Hz
            m_zigBeeProfile3Params.ChanSweepTime =
                new double[] { 1e-3, 1e-3 };	// Sec
            m_zigBeeProfile3Params.ChanSweepTimeAuto =
                new bool[] { true, true };	// On / off
            m_zigBeeProfile3Params.ChanResolutionBW =
                new double[] { 0.1e6, 0.1e6 };
            m_zigBeeProfile3Params.ChanResolutionBWAuto =
                new bool[] { false, false };			// defaults
            m_zigBeeProfile3Params.ChanVideoBW =
                new double[] { 1e6, 1e6 };
            m_zigBeeProfile3Params.ChanVideoBWAuto =
                new bool[] { true, true };			// defaults
            m_zigBeeProfile3Params.ChanVbwRbwRatio =
                new double[] { 10, 10 };
            m_zigBeeProfile3Params.ChanVbwRbwRatioAuto =
                new bool[] { false, false };			// defaults
            //Window			
            m_zigBeeProfile3Params.RrcFilter =
                false;						// On / Off
            m_zigBeeProfile3Params.FilterAlpha =
                0.05;						// UI units
            //Offset
            m_zigBeeProfile3Params.ViewSelection =
               (Enum)ViewSelectionEnum.AbsPwrFreq;
            m_zigBeeProfile3Params.ViewNumSelection =
                1;     
    
            m_zigBeeProfile3Params.ChannelDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Rms;
            m_zigBeeProfile3Params.OffsetDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Average;
           
            // Segments 0 and 1 are on, so the active ranges are 0.3 to 0.5 MHz and 0.5 to 1 MHz.
            m_zigBeeProfile3Params.OffsetStateBTS =
                 new bool[] { true, true, false, false, false, false };
            // The segments leave no gaps: each stop below equals the next start, from 0.3 MHz up
            // to 3 MHz. Segment 0 is 0.2 MHz wide and segments 1 to 5 are 0.5 MHz each.
            m_zigBeeProfile3Params.OffsetStartFrequencyBTS =
                new double[] { 0.3e6, 0.5e6, 1e6, 1.5e6 , 2e6, 2.5e6 };
            m_zigBeeProfile3Params.OffsetStopFrequencyBTS =
                new double[] { 0.5e6, 1e6, 1.5e6, 2e6, 2.5e6, 3e6};
            // The two enabled segments get 1.01 ms and the remaining four get 1 ms.
            m_zigBeeProfile3Params.OffsetSweepTimeBTS =
                new double[] { 1.01e-3, 1.01e-3, 1e-3, 1e-3, 1e-3, 1e-3};
            m_zigBeeProfile3Params.OffsetSweepTimeAutoBTS =
                 new bool[] { true, true, true, true, true, true };
            m_zigBeeProfile3Params.OffsetResolutionBWBTS =
                new double[] { 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6};
            m_zigBeeProfile3Params.OffsetResolutionBWAutoBTS =
                 new bool[] { false, false, false, false, false, false };
            m_zigBeeProfile3Params.OffsetVideoBWBTS =
                new double[] { 1e6, 1e6, 1e6, 1e6, 1e6, 1e6 };
            m_zigBeeProfile3Params.OffsetVideoBWAutoBTS =
                new bool[] { true, true, true, true, true, true };
            m_zigBeeProfile3Params.OffsetVbwRbwRatioBTS =
                new double[] { 10, 10, 10, 10, 10, 10 };
            m_zigBeeProfile3Params.OffsetMeasBWBTS =
                new int[] { 1, 1, 1, 1, 1, 1 };
            // Absolute limits step from -26 in segment 0 to -39 in segments 1 to 5, while the
            // relative limits stay at -20 as in profile 2.
            m_zigBeeProfile3Params.OffsetLimitAbsStartBTS =
                new double[] { -26, -39, -39, -39, -39, -39 };
            m_zigBeeProfile3Params.OffsetLimitAbsStopBTS =
                new double[] { -26, -39, -39, -39, -39, -39 };
            m_zigBeeProfile3Params.OffsetLimitAbsStopAutoBTS =
                new bool[] { true, false, true, true, true, true };
            m_zigBeeProfile3Params.OffsetLimitRelStartBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_zigBeeProfile3Params.OffsetLimitRelStopBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_zigBeeProfile3Params.OffsetLimitRelStopAutoBTS =
                new bool[] { true, false, false, false, false, false };

            // MS is a copy of BTS
            m_zigBeeProfile3Params.OffsetStateMS =
               m_zigBeeProfile3Params.OffsetStateBTS;
            // As in profile 2, the MS fields share the BTS arrays by reference, so an element
            // change on either side shows on both.
            m_zigBeeProfile3Params.OffsetStartFrequencyMS =
                m_zigBeeProfile3Params.OffsetStartFrequencyBTS;
            m_zigBeeProfile3Params.OffsetStopFrequencyMS =
                m_zigBeeProfile3Params.OffsetStopFrequencyBTS;
            m_zigBeeProfile3Params.OffsetSweepTimeMS =
                m_zigBeeProfile3Params.OffsetSweepTimeBTS;
            m_zigBeeProfile3Params.OffsetSweepTimeAutoMS =
                 m_zigBeeProfile3Params.OffsetSweepTimeAutoBTS;
            m_zigBeeProfile3Params.OffsetResolutionBWMS =
                m_zigBeeProfile3Params.OffsetResolutionBWBTS;
            m_zigBeeProfile3Params.OffsetResolutionBWAutoMS =
                 m_zigBeeProfile3Params.OffsetResolutionBWAutoBTS;
            m_zigBeeProfile3Params.OffsetVideoBWMS =
                m_zigBeeProfile3Params.OffsetVideoBWBTS;
            m_zigBeeProfile3Params.OffsetVideoBWAutoMS =
                m_zigBeeProfile3Params.OffsetVideoBWAutoBTS;
            m_zigBeeProfile3Params.OffsetVbwRbwRatioMS =
                m_zigBeeProfile3Params.OffsetVbwRbwRatioBTS;
            m_zigBeeProfile3Params.OffsetMeasBWMS =
                m_zigBeeProfile3Params.OffsetMeasBWBTS;
            m_zigBeeProfile3Params.OffsetLimitAbsStartMS =
                m_zigBeeProfile3Params.OffsetLimitAbsStartBTS;
            m_zigBeeProfile3Params.OffsetLimitAbsStopMS =
                m_zigBeeProfile3Params.OffsetLimitAbsStopBTS;
            m_zigBeeProfile3Params.OffsetLimitAbsStopAutoMS =
                m_zigBeeProfile3Params.OffsetLimitAbsStopAutoBTS;
            m_zigBeeProfile3Params.OffsetLimitRelStartMS =
                m_zigBeeProfile3Params.OffsetLimitRelStartBTS;
            m_zigBeeProfile3Params.OffsetLimitRelStopMS =
                m_zigBeeProfile3Params.OffsetLimitRelStopBTS;
            m_zigBeeProfile3Params.OffsetLimitRelStopAutoMS =
                m_zigBeeProfile3Params.OffsetLimitRelStopAutoBTS;

            // MS is a copy of BTS
            m_zigBeeProfile3Params.OffsetLimitFailMaskBTS =
                new Enum[] { BriroDor.MAC.Sem.FailMask.Abs,
							BriroDor.MAC.Sem.FailMask.Abs,
							BriroDor.MAC.Sem.FailMask.Abs,
						    BriroDor.MAC.Sem.FailMask.Abs,
						    BriroDor.MAC.Sem.FailMask.Abs,
						    BriroDor.MAC.Sem.FailMask.Abs
						    };

            // Profile 3 uses Abs for all six segments, whereas profile 2 and the VMA set use
            // Abs_or_Rel.
            m_zigBeeProfile3Params.OffsetLimitFailMaskMS =
                m_zigBeeProfile3Params.OffsetLimitFailMaskBTS;

            // The same two BandEdge entries as profile 2, again starting after the reference
            // channel.
            m_zigBeeProfile3Params.OffsetFreqDefineArray =
                 new Enum[]
                 {
					 //Skipped offset0 - reference channel 
					
					//next segments
				   BriroDor.Types.OffsetFreqDefineType.BandEdge, 
				   BriroDor.Types.OffsetFreqDefineType.BandEdge
                 };
        }

        /// <summary>
        /// Retrieve a none standard hashtable for the SEM data to be set into VSA as defaults. Same defaults setting on LTE.
        /// </summary>
        public static Hashtable VmaStdHashtableNone
        {
            // The first read builds the VMA set and later reads reuse it. The Hashtable returned
            // comes from the Table member of the stored object.
            get
            {
                // Null means no read or build has happened yet. After the first build the field
                // stays set, so later reads go straight to the return.
                if (m_vmaNoneParams == null)
                {
                    InitializeVmaNoneProfile();
                }

                return m_vmaNoneParams.Table;
            }
        }

        #endregion

        /// <summary>
        /// VMA None
        /// </summary>
        static void InitializeVmaNoneProfile()
        {
            // Returning when the field is already set stops a repeated call from replacing the
            // object whose Table VmaStdHashtableNone may already have handed out.
            if (m_vmaNoneParams != null)
            {
                return;
            }

            // The new object is stored in the field first and then filled in place through that
            // field.
            m_vmaNoneParams = new RadioStdDependentParams();
            m_vmaNoneParams.MeasType = BriroDor.MAC.Sem.RefType.CHANPOWER;
            
            //Chan
            m_vmaNoneParams.ChanIntegBW =
                new double[] { 2e6, 2e6 };	// Hz
            // The 2 MHz integration bandwidth sits in a 5 MHz span, leaving 3 MHz of span outside
            // it. The 2 ms channel sweep time is twice the 1 ms used by both ZigBee profiles.
            m_vmaNoneParams.ChanSpan =
                new double[] { 5e6, 5e6 };	// Hz
            m_vmaNoneParams.ChanSweepTime =
                new double[] { 2e-3, 2e-3 };	// Sec
            m_vmaNoneParams.ChanSweepTimeAuto =
                new bool[] { true, true };	// On / off
            m_vmaNoneParams.ChanResolutionBW =
                new double[] { 0.1e6, 0.1e6 };
            m_vmaNoneParams.ChanResolutionBWAuto =
                new bool[] { false, false };			// defaults
            m_vmaNoneParams.ChanVideoBW =
                new double[] { 1e6, 1e6 };
            m_vmaNoneParams.ChanVideoBWAuto =
                new bool[] { true, true };			// defaults
            m_vmaNoneParams.ChanVbwRbwRatio =
                new double[] { 10, 10 };
            m_vmaNoneParams.ChanVbwRbwRatioAuto =
                new bool[] { false, false };			// defaults
            //Window			
            m_vmaNoneParams.RrcFilter =
                false;						// On / Off
            m_vmaNoneParams.FilterAlpha =
                0.05;						// UI units
            //Offset
            m_vmaNoneParams.ViewSelection =
               (Enum)ViewSelectionEnum.AbsPwrFreq;
            m_vmaNoneParams.ViewNumSelection =
                1;

            m_vmaNoneParams.ChannelDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Rms;
            m_vmaNoneParams.OffsetDetector =
                 BriroDor.MAC.PhysicsEnums.DetectorMode.Average;

            // Only segment 0 is on, so the default active range is 3.5 MHz to 10 MHz.
            m_vmaNoneParams.OffsetStateBTS =
                 new bool[] { true, false, false, false, false, false };
            // Segment 0 is 6.5 MHz wide and segments 1 to 5 are 5 MHz each; every stop below
            // equals the next start, up to 35 MHz.
            m_vmaNoneParams.OffsetStartFrequencyBTS =
                new double[] { 3.5e6, 10e6, 15e6, 20e6 , 25e6, 30e6 };
            m_vmaNoneParams.OffsetStopFrequencyBTS =
                new double[] { 10e6, 15e6, 20e6, 25e6, 30e6, 35e6 };
            // Segment 0 gets a 3.25 ms sweep time and the other five get 1 ms.
            m_vmaNoneParams.OffsetSweepTimeBTS =
                new double[] { 3.25e-3, 1e-3, 1e-3, 1e-3, 1e-3, 1e-3 };

            m_vmaNoneParams.OffsetSweepTimeAutoBTS =
                 new bool[] { true, true, true, true, true, true };
            m_vmaNoneParams.OffsetResolutionBWBTS =
                new double[] { 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6, 0.1e6 };
            m_vmaNoneParams.OffsetResolutionBWAutoBTS =
                 new bool[] { false, false, false, false, false, false };
            m_vmaNoneParams.OffsetVideoBWBTS =
                new double[] { 1e6, 1e6, 1e6, 1e6, 1e6, 1e6 };
            m_vmaNoneParams.OffsetVideoBWAutoBTS =
                new bool[] { true, true, true, true, true, true };
            m_vmaNoneParams.OffsetVbwRbwRatioBTS =
                new double[] { 10, 10, 10, 10, 10, 10 };
            m_vmaNoneParams.OffsetMeasBWBTS =
                new int[] { 1, 1, 1, 1, 1, 1 };
            // Absolute limits are -30 in every segment, while the relative limits further down
            // stay at -20 as in both ZigBee profiles.
            m_vmaNoneParams.OffsetLimitAbsStartBTS =
                new double[] { -30, -30, -30, -30, -30, -30 };
            m_vmaNoneParams.OffsetLimitAbsStopBTS =
                new double[] { -30, -30, -30, -30, -30, -30 };
            m_vmaNoneParams.OffsetLimitAbsStopAutoBTS =
                new bool[] { true, false, true, true, true, true };
            m_vmaNoneParams.OffsetLimitRelStartBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_vmaNoneParams.OffsetLimitRelStopBTS =
                new double[] { -20, -20, -20, -20, -20, -20 };
            m_vmaNoneParams.OffsetLimitRelStopAutoBTS =
                new bool[] { true, false, false, false, false, false };

            // MS is a same as BTS for now since is no valid reading or test plan from VMA
            m_vmaNoneParams.OffsetStateMS =
               m_vmaNoneParams.OffsetStateBTS;
            // These MS assignments copy references, not values, so the MS and BTS settings stay
            // identical unless one side is later given a new array.
            m_vmaNoneParams.OffsetStartFrequencyMS =
                m_vmaNoneParams.OffsetStartFrequencyBTS;
            m_vmaNoneParams.OffsetStopFrequencyMS =
                m_vmaNoneParams.OffsetStopFrequencyBTS;
            m_vmaNoneParams.OffsetSweepTimeMS =
                m_vmaNoneParams.OffsetSweepTimeBTS;
            m_vmaNoneParams.OffsetSweepTimeAutoMS =
                 m_vmaNoneParams.OffsetSweepTimeAutoBTS;
            m_vmaNoneParams.OffsetResolutionBWMS =
                m_vmaNoneParams.OffsetResolutionBWBTS;
            m_vmaNoneParams.OffsetResolutionBWAutoMS =
                 m_vmaNoneParams.OffsetResolutionBWAutoBTS;
            m_vmaNoneParams.OffsetVideoBWMS =
                m_vmaNoneParams.OffsetVideoBWBTS;
            m_vmaNoneParams.OffsetVideoBWAutoMS =
                m_vmaNoneParams.OffsetVideoBWAutoBTS;
            m_vmaNoneParams.OffsetVbwRbwRatioMS =
                m_vmaNoneParams.OffsetVbwRbwRatioBTS;
            m_vmaNoneParams.OffsetMeasBWMS =
                m_vmaNoneParams.OffsetMeasBWBTS;
            m_vmaNoneParams.OffsetLimitAbsStartMS =
                m_vmaNoneParams.OffsetLimitAbsStartBTS;
            m_vmaNoneParams.OffsetLimitAbsStopMS =
                m_vmaNoneParams.OffsetLimitAbsStopBTS;
            m_vmaNoneParams.OffsetLimitAbsStopAutoMS =
                m_vmaNoneParams.OffsetLimitAbsStopAutoBTS;
            m_vmaNoneParams.OffsetLimitRelStartMS =
                m_vmaNoneParams.OffsetLimitRelStartBTS;
            m_vmaNoneParams.OffsetLimitRelStopMS =
                m_vmaNoneParams.OffsetLimitRelStopBTS;
            m_vmaNoneParams.OffsetLimitRelStopAutoMS =
                m_vmaNoneParams.OffsetLimitRelStopAutoBTS;

            // MS is a same as BTS for now since is no valid reading or test plan from VMA
            m_vmaNoneParams.OffsetLimitFailMaskBTS =
                new Enum[] { BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
							BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
							BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel,
						    BriroDor.MAC.Sem.FailMask.Abs_or_Rel
						    };

            // Sharing the fail mask array means MS and BTS both use Abs_or_Rel in every segment.
            // The offset definition array that follows again lists two BandEdge entries.
            m_vmaNoneParams.OffsetLimitFailMaskMS =
                m_vmaNoneParams.OffsetLimitFailMaskBTS;

            
            // Define offset for head segments
            m_vmaNoneParams.OffsetFreqDefineArray =
                 new Enum[]
                    {
                       //Skipped offset0 - reference channel 
                       // offset 1
                       BriroDor.Types.OffsetFreqDefineType.BandEdge, 
                       // offset 2
                       BriroDor.Types.OffsetFreqDefineType.BandEdge
                     };
        }


    }
}
