/*
 * Builds default channel and offset measurement settings (sweep times, resolution and video
 * bandwidths, detectors, limits) into static RadioStdDependentParams fields, each created only on
 * first use. The three public properties check their field for null, call the matching
 * initializer, and then hand back that object's Table, so callers never need to initialize
 * anything first. Each initializer returns at once if its field is already set, so calling it
 * again cannot rebuild or reset settings a caller has edited. Two helpers turn an integration
 * bandwidth into six back-to-back offset segments.
 */
using System;
using System.Collections;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
	public static partial class RadioStandardOnSem
	{
		/// <summary>
		/// Fills m_msrParams with two channel entries and twelve offset entries. The offset values
		/// are kept in local template arrays and cloned into four sets: BTS, MS, inner BTS and
		/// inner MS. Each set therefore owns its own arrays, and a change to one set leaves the
		/// other three untouched.
		/// </summary>
		private static void InitializeStandardMSR()
		{
			// Lazy guard: once the object exists, later calls keep the existing settings,
			// including any edits made through the Table, instead of putting the defaults back.
			if (m_msrParams != null)
				return;

			m_msrParams = new RadioStdDependentParams();
			m_msrParams.MeasType = RefType.Unknown;

			// Every Chan* array below has this length, and the loop indexes them with the same
			// bound, so changing the count here resizes all of them consistently.
			int numTotalChan = 2;
			m_msrParams.ChanSweepTime = new double[numTotalChan];
			m_msrParams.ChanSweepTimeAuto = new bool[numTotalChan];
			m_msrParams.ChanResolutionBW = new double[numTotalChan];
			m_msrParams.ChanResolutionBWAuto = new bool[numTotalChan];
			m_msrParams.ChanVideoBW = new double[numTotalChan];
			m_msrParams.ChanVideoBWAuto = new bool[numTotalChan];
			m_msrParams.ChanVbwRbwRatio = new double[numTotalChan];
			m_msrParams.ChanVbwRbwRatioAuto = new bool[numTotalChan];

            for (int i = 0; i < numTotalChan; i++) 
            {
                m_msrParams.ChanSweepTime[i] = 1.39E-03;
                m_msrParams.ChanSweepTimeAuto[i] = true;

                // The video bandwidth matches this resolution bandwidth, so the VBW/RBW ratio set
                // below is 1.0 (47 kHz / 47 kHz).
                m_msrParams.ChanResolutionBW[i] = 47.0E+3;

                m_msrParams.ChanResolutionBWAuto[i] = true;
                m_msrParams.ChanVideoBW[i] = 47.0E+3;
                m_msrParams.ChanVideoBWAuto[i] = true;

                m_msrParams.ChanVbwRbwRatio[i] = 1.0;
                m_msrParams.ChanVbwRbwRatioAuto[i] = true;

            }
            // FilterAlpha is stored even though RrcFilter is off, so the value is already there if
            // the filter is later turned on.
            m_msrParams.RrcFilter = false;
            m_msrParams.FilterAlpha = 0.22;

			m_msrParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
			m_msrParams.ViewNumSelection = 1;

			// The channel is measured with an RMS detector and the offsets with a Sample detector.
			m_msrParams.ChannelDetector = DetectorMode.RMS;
			m_msrParams.OffsetDetector = DetectorMode.Sample;

			// All twelve per-offset template arrays below must have exactly this many entries. The
			// loop at the end fills allAuto, offsetVbwRbwRatio, offsetMeasBW and offsetFailMask to
			// this bound, while the literal arrays are sized by hand, so keep the two in step.
			int	numTotalOffsets = 12;
			// Only the first five offsets are enabled. Their frequency ranges are contiguous: 15
			// kHz–215 kHz, 215 kHz–1.015 MHz, 1.015–1.5 MHz, 1.5–10.5 MHz and 10.5–50 MHz. Each
			// stop frequency equals the next start frequency.
			bool[] offsetState = new bool[] { true, true, true, true, true, false, false, false, false, false, false, false };
			// Offset 5 starts at 15 MHz and offsets 6–11 at 30 MHz, all ending at 50 MHz. These
			// entries are disabled and only give a valid range if someone switches them on.
			double[] offsetStartFrequency = new double[] { 15.0E+3, 215.0E+3, 1.015E+6, 1.5E+6, 10.5E+6, 15.0E+6, 30.0E+6, 30.0E+6, 30.0E+6, 30.0E+6, 30.0E+6, 30.0E+6 };
			double[] offsetStopFrequency = new double[] { 215.0E+3, 1.015E+6, 1.5E+6, 10.5E+6, 50.0E+6, 50.0E+6, 50.0E+6, 50.0E+6, 50.0E+6, 50.0E+6, 50.0E+6, 50.0E+6 };
			// Each sweep time lines up by index with the frequency range and bandwidths of the
			// same offset. If you edit one column, edit that index in every array.
			double[] offsetSweepTime = new double[] { 0.01733333333, 0.06932, 0.042026666667, 0.05157333333, 0.003093333333, 0.002733333333, 0.0052, 0.0052, 0.0052, 0.0052, 0.0052, 0.0052 };
			// The first three offsets use a 30 kHz RBW with a 300 Hz VBW. Offsets 3–5 use 1 MHz
			// with 10 kHz, and offsets 6–11 use 1 MHz with 300 Hz.
			double[] offsetResolutionBW = new double[] { 30.0E+3, 30.0E+3, 30.0E+3, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6, 1.0E+6 };
			double[] offsetVideoBW = new double[] { 300.0, 300.0, 300.0, 10.0E+3, 10.0E+3, 10.0E+3, 300.0, 300.0, 300.0, 300.0, 300.0, 300.0 };
			// Absolute limits may slope across an offset. Offset 1, for example, runs from -12.5
			// at its start to -24.5 at its stop.
			double[] offsetLimitAbsStart = new double[] { -12.5, -12.5, -24.5, -11.5, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0 };
			double[] offsetLimitAbsStop = new double[] { -12.5, -24.5, -11.5, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0, -15.0 };
			// Among the enabled offsets, stop-auto is true only at indices 0 and 4, where the
			// start and stop limits are equal (-12.5/-12.5 and -15/-15). The sloped offsets keep
			// their own stop limit.
			bool[] offsetLimitAbsStopAuto = new bool[] { true, false, false, false, true, false, false, false, false, false, false, false };

			// These defaults are the same for every offset, so they are generated by the loop
			// instead of written out as literals.
			bool[] allAuto = new bool[numTotalOffsets];
			double[] offsetVbwRbwRatio = new double[numTotalOffsets];
			int[] offsetMeasBW = new int[numTotalOffsets];
			// The element type is Enum, so the same arrays can hold any enum value. Here every
			// element is FailMask.Absolute.
			Enum[] offsetFailMask = new Enum[numTotalOffsets];
			for (int i = 0; i < numTotalOffsets; i++)
			{
				allAuto[i] = true;
				// This ratio is stored next to the explicit VBW and RBW columns but is not derived
				// from them. The enabled offsets have 300 Hz / 30 kHz = 0.01 for offsets 0–2 and
				// 10 kHz / 1 MHz = 0.01 for offsets 3 and 4.
				offsetVbwRbwRatio[i] = 0.01;
				offsetMeasBW[i] = 1;
				offsetFailMask[i] = FailMask.Absolute;
			}

			// Clone gives each target a separate array. Assigning the template directly would make
			// the BTS, MS and inner sets share one array, so an edit to one would show up in all
			// four.
			m_msrParams.OffsetStateBTS = (bool[])offsetState.Clone();
			m_msrParams.OffsetStartFrequencyBTS = (double[])offsetStartFrequency.Clone();
			m_msrParams.OffsetStopFrequencyBTS = (double[])offsetStopFrequency.Clone();
			m_msrParams.OffsetSweepTimeBTS = (double[])offsetSweepTime.Clone();
			m_msrParams.OffsetSweepTimeAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.OffsetResolutionBWBTS = (double[])offsetResolutionBW.Clone();
			// A fresh bool array is all false, so resolution-bandwidth auto is off for every
			// offset, unlike the cloned allAuto arrays.
			m_msrParams.OffsetResolutionBWAutoBTS = new bool[numTotalOffsets];
			m_msrParams.OffsetVideoBWBTS = (double[])offsetVideoBW.Clone();
			m_msrParams.OffsetVideoBWAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.OffsetVbwRbwRatioBTS = (double[])offsetVbwRbwRatio.Clone();
			m_msrParams.OffsetMeasBWBTS = (int[])offsetMeasBW.Clone();
			m_msrParams.OffsetLimitAbsStartBTS = (double[])offsetLimitAbsStart.Clone();
			m_msrParams.OffsetLimitAbsStopBTS = (double[])offsetLimitAbsStop.Clone();
			m_msrParams.OffsetLimitAbsStopAutoBTS = (bool[])offsetLimitAbsStopAuto.Clone();
			// The relative limit arrays start as zeros because these defaults only use absolute
			// limits (FailMask.Absolute).
			m_msrParams.OffsetLimitRelStartBTS = new double[numTotalOffsets];
			m_msrParams.OffsetLimitRelStopBTS = new double[numTotalOffsets];
			m_msrParams.OffsetLimitRelStopAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.OffsetLimitFailMaskBTS = (Enum[])offsetFailMask.Clone();

			// Now for the MS parameters
			m_msrParams.OffsetStateMS = (bool[])offsetState.Clone();
			m_msrParams.OffsetStartFrequencyMS = (double[])offsetStartFrequency.Clone();
			m_msrParams.OffsetStopFrequencyMS = (double[])offsetStopFrequency.Clone();
			m_msrParams.OffsetSweepTimeMS = (double[])offsetSweepTime.Clone();
			m_msrParams.OffsetSweepTimeAutoMS = (bool[])allAuto.Clone();
			m_msrParams.OffsetResolutionBWMS = (double[])offsetResolutionBW.Clone();
			m_msrParams.OffsetResolutionBWAutoMS = new bool[numTotalOffsets];
			m_msrParams.OffsetVideoBWMS = (double[])offsetVideoBW.Clone();
			m_msrParams.OffsetVideoBWAutoMS = (bool[])allAuto.Clone();
			m_msrParams.OffsetVbwRbwRatioMS = (double[])offsetVbwRbwRatio.Clone();
			m_msrParams.OffsetMeasBWMS = (int[])offsetMeasBW.Clone();
			m_msrParams.OffsetLimitAbsStartMS = (double[])offsetLimitAbsStart.Clone();
			m_msrParams.OffsetLimitAbsStopMS = (double[])offsetLimitAbsStop.Clone();
			m_msrParams.OffsetLimitAbsStopAutoMS = (bool[])offsetLimitAbsStopAuto.Clone();
			m_msrParams.OffsetLimitRelStartMS = new double[numTotalOffsets];
			m_msrParams.OffsetLimitRelStopMS = new double[numTotalOffsets];
			m_msrParams.OffsetLimitRelStopAutoMS = (bool[])allAuto.Clone();
			m_msrParams.OffsetLimitFailMaskMS = (Enum[])offsetFailMask.Clone();
			// This define array has two entries, one per channel entry (numTotalChan is 2), not
			// one per offset.
			m_msrParams.OffsetFreqDefineArray = new Enum[] { OffsetFreqDefineType.RelToCarrierEdge, OffsetFreqDefineType.RelToCarrierEdge };

			// Inner offsets, BTS
			m_msrParams.InnerOffsetStateBTS = (bool[])offsetState.Clone();
			m_msrParams.InnerOffsetStartFrequencyBTS = (double[])offsetStartFrequency.Clone();
			m_msrParams.InnerOffsetStopFrequencyBTS = (double[])offsetStopFrequency.Clone();
			m_msrParams.InnerOffsetSweepTimeBTS = (double[])offsetSweepTime.Clone();
			m_msrParams.InnerOffsetSweepTimeAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetResolutionBWBTS = (double[])offsetResolutionBW.Clone();
			m_msrParams.InnerOffsetResolutionBWAutoBTS = new bool[numTotalOffsets];
			m_msrParams.InnerOffsetVideoBWBTS = (double[])offsetVideoBW.Clone();
			m_msrParams.InnerOffsetVideoBWAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetVbwRbwRatioBTS = (double[])offsetVbwRbwRatio.Clone();
			m_msrParams.InnerOffsetMeasBWBTS = (int[])offsetMeasBW.Clone();
			m_msrParams.InnerOffsetLimitAbsStartBTS = (double[])offsetLimitAbsStart.Clone();
			m_msrParams.InnerOffsetLimitAbsStopBTS = (double[])offsetLimitAbsStop.Clone();
			m_msrParams.InnerOffsetLimitAbsStopAutoBTS = (bool[])offsetLimitAbsStopAuto.Clone();
			m_msrParams.InnerOffsetLimitRelStartBTS = new double[numTotalOffsets];
			m_msrParams.InnerOffsetLimitRelStopBTS = new double[numTotalOffsets];
			m_msrParams.InnerOffsetLimitRelStopAutoBTS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetLimitFailMaskBTS = (Enum[])offsetFailMask.Clone();

			// Inner offsets, MS
			m_msrParams.InnerOffsetStateMS = (bool[])offsetState.Clone();
			m_msrParams.InnerOffsetStartFrequencyMS = (double[])offsetStartFrequency.Clone();
			m_msrParams.InnerOffsetStopFrequencyMS = (double[])offsetStopFrequency.Clone();
			m_msrParams.InnerOffsetSweepTimeMS = (double[])offsetSweepTime.Clone();
			m_msrParams.InnerOffsetSweepTimeAutoMS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetResolutionBWMS = (double[])offsetResolutionBW.Clone();
			m_msrParams.InnerOffsetResolutionBWAutoMS = new bool[numTotalOffsets];
			m_msrParams.InnerOffsetVideoBWMS = (double[])offsetVideoBW.Clone();
			m_msrParams.InnerOffsetVideoBWAutoMS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetVbwRbwRatioMS = (double[])offsetVbwRbwRatio.Clone();
			m_msrParams.InnerOffsetMeasBWMS = (int[])offsetMeasBW.Clone();
			m_msrParams.InnerOffsetLimitAbsStartMS = (double[])offsetLimitAbsStart.Clone();
			m_msrParams.InnerOffsetLimitAbsStopMS = (double[])offsetLimitAbsStop.Clone();
			m_msrParams.InnerOffsetLimitAbsStopAutoMS = (bool[])offsetLimitAbsStopAuto.Clone();
			m_msrParams.InnerOffsetLimitRelStartMS = new double[numTotalOffsets];
			m_msrParams.InnerOffsetLimitRelStopMS = new double[numTotalOffsets];
			m_msrParams.InnerOffsetLimitRelStopAutoMS = (bool[])allAuto.Clone();
			m_msrParams.InnerOffsetLimitFailMaskMS = (Enum[])offsetFailMask.Clone();
			// The inner-offset define array uses its own enum type, InnerOffsetFreqDefineType,
			// with the same RelToCarrierEdge choice for both entries.
			m_msrParams.InnerOffsetFreqDefineArray = new Enum[] { InnerOffsetFreqDefineType.RelToCarrierEdge, InnerOffsetFreqDefineType.RelToCarrierEdge };
		}
	
		/// <summary>
		/// Returns six offset start frequencies as fixed multiples of integBw, so the result scales
		/// linearly with it. For integBw = 10 MHz the starts are 4.75, 5.45, 9.75, 14.75, 19.75 and
		/// 24.75 MHz. An integBw of zero gives all zeros.
		/// </summary>
		private static double[] OffsetStartFreqWimaxOfdma2004(double integBw)
		{
			double [] f = new double [6];
			f[0] = 0.475 * integBw;
			f[1] = 0.545 * integBw;
			f[2] = 0.975 * integBw;
			f[3] = 1.475 * integBw;
			f[4] = 1.975 * integBw;
			f[5] = 2.475 * integBw;
			return f;
		}
		/// <summary>
		/// Each stop frequency here equals the next start frequency from
		/// OffsetStartFreqWimaxOfdma2004, so the two results form six touching segments. For
		/// integBw = 10 MHz the stops are 5.45, 9.75, 14.75, 19.75, 24.75 and 29.75 MHz. The first
		/// segment is 0.07·integBw wide (700 kHz), the second 0.43·integBw, and the rest
		/// 0.5·integBw each.
		/// </summary>
		private static double[] OffsetStopFreqWimaxOfdma2004(double integBw)
		{
			double [] f = new double [6];
			f[0] = 0.545 * integBw;
			f[1] = 0.975 * integBw;
			f[2] = 1.475 * integBw;
			f[3] = 1.975 * integBw;
			f[4] = 2.475 * integBw;
			f[5] = 2.975 * integBw;
			return f;
		}
        /// <summary>
        /// The first read builds the profile 1 defaults. Later reads return the Table of the cached
        /// object for as long as the field stays non-null.
        /// </summary>
        public static Hashtable RadioStdHashtableZigBeeProfile1
		{
			get
			{
				if (m_zigBeeProfile1Params == null)
					RadioStandardOnSem.InitializeStandardZigBeeProfile1();

				return (m_zigBeeProfile1Params.Table);
			}
		}

        /// <summary>
        /// This works the same way for profile 2: a lazy build on first read, then the Table of the
        /// cached object.
        /// </summary>
        public static Hashtable RadioStdHashtableZigBeeProfile2
		{
			get
			{
				if (m_zigBeeProfile2Params == null)
					RadioStandardOnSem.InitializeStandardZigBeeProfile2();

				return (m_zigBeeProfile2Params.Table);
			}
		}
		/// <summary>
		/// This works the same way for profile 3: a lazy build on first read, then the Table of the
		/// cached object.
		/// </summary>
		public static Hashtable RadioStdHashtableZigBeeProfile3
		{
			get
			{
				if (m_zigBeeProfile3Params == null)
					RadioStandardOnSem.InitializeStandardZigBeeProfile3();

				return (m_zigBeeProfile3Params.Table);
			}
		}
        /// <summary>
        /// Fills m_zigBeeProfile1Params with two channel entries and six offsets. Unlike the MSR
        /// initializer, the MS offset arrays are the BTS arrays themselves, not copies.
        /// </summary>
        private static void InitializeStandardZigBeeProfile1()
		{
			// The same lazy guard as the MSR initializer: defaults are set only once, and edits
			// made after that are kept.
			if (m_zigBeeProfile1Params != null)
				return;

			m_zigBeeProfile1Params = new RadioStdDependentParams();
			// This object gets MeasType IEEE_D_2_0, while the MSR defaults use RefType.Unknown.
			m_zigBeeProfile1Params.MeasType = RefType.IEEE_D_2_0;

			int numTotalChan = 2;
			m_zigBeeProfile1Params.ChanIntegBW = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanSpan = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanSweepTime = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanSweepTimeAuto = new bool[numTotalChan];
			m_zigBeeProfile1Params.ChanResolutionBW = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanResolutionBWAuto = new bool[numTotalChan];
			m_zigBeeProfile1Params.ChanVideoBW = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanVideoBWAuto = new bool[numTotalChan];
			m_zigBeeProfile1Params.ChanVbwRbwRatio = new double[numTotalChan];
			m_zigBeeProfile1Params.ChanVbwRbwRatioAuto = new bool[numTotalChan];

			for (int i = 0; i < numTotalChan; i++) 
			{
				// The channel is integrated over 2 MHz and shown in a 5 MHz span, which leaves 1.5
				// MHz either side of the integration band.
				m_zigBeeProfile1Params.ChanIntegBW[i] = 2.0E+6;
				m_zigBeeProfile1Params.ChanSpan[i] = 5.0E+6;
				m_zigBeeProfile1Params.ChanSweepTime[i] = 2.0E-3;
				m_zigBeeProfile1Params.ChanSweepTimeAuto[i] = true;
				// The RBW is fixed at 100 kHz (auto off) while the VBW of 1 MHz stays auto. The
				// stored ratio of 10 matches 1 MHz / 100 kHz.
				m_zigBeeProfile1Params.ChanResolutionBW[i] = 100.0E+3;
				m_zigBeeProfile1Params.ChanResolutionBWAuto[i] = false;
				m_zigBeeProfile1Params.ChanVideoBW[i] = 1.0E+6;
				m_zigBeeProfile1Params.ChanVideoBWAuto[i] = true;
				m_zigBeeProfile1Params.ChanVbwRbwRatio[i] = 10.0;
				m_zigBeeProfile1Params.ChanVbwRbwRatioAuto[i] = false;
			}
			m_zigBeeProfile1Params.RrcFilter = false;
			// FilterAlpha is kept at 0.05 even though RrcFilter is off.
			m_zigBeeProfile1Params.FilterAlpha = 0.05;

			m_zigBeeProfile1Params.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
			m_zigBeeProfile1Params.ViewNumSelection = 1;

			// sem detector
			m_zigBeeProfile1Params.ChannelDetector = DetectorMode.RMS;
			m_zigBeeProfile1Params.OffsetDetector = DetectorMode.Sample;
	
			// The six offsets step in 5 MHz segments from 3.5 MHz: 3.5–10, 10–15, 15–20, 20–25,
			// 25–30 and 30–35 MHz. Every array below must have this length because they are
			// indexed 0–5 directly.
			int numTotalOffsets = 6;
			m_zigBeeProfile1Params.OffsetStateBTS = new bool[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetSweepTimeBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS = new bool[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetResolutionBWBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS = new bool[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetVideoBWBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS = new bool[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetMeasBWBTS = new int[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS = new bool[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS = new double[numTotalOffsets];
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS = new bool[numTotalOffsets];
		
			// Offset 0 is the only enabled offset and the only one with a 3.25 ms sweep. The
			// disabled offsets 1–5 use 1 ms.
			m_zigBeeProfile1Params.OffsetStateBTS[0] = true;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[0] = 3.5E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[0] = 10.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[0] = 3.25E-3; 
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[0] = true;
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[0] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[0] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[0] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[0] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[0] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[0] = 1;
			// Every offset carries both an absolute limit (-30) and a relative limit (-20). This
			// matters because the fail mask set below is FailMask.Both for all six.
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[0] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[0] = -30.0;
			// Absolute stop-auto is true for offsets 0, 2, 3, 4 and 5 and false only for offset 1.
			// Relative stop-auto is true only for offset 0.
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[0] = true;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[0] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[0] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[0] = true;

			m_zigBeeProfile1Params.OffsetStateBTS[1] = false;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[1] = 10.0E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[1] = 15.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[1] = 1.00E-3; 
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[1] = true;  
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[1] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[1] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[1] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[1] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[1] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[1] = 1;
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[1] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[1] = -30.0;
			// Offset 1 is the only offset with absolute stop-auto off, even though its start and
			// stop limits are both -30.
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[1] = false;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[1] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[1] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[1] = false;

			m_zigBeeProfile1Params.OffsetStateBTS[2] = false;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[2] = 15.0E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[2] = 20.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[2] = 1.00E-3; 
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[2] = true; 
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[2] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[2] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[2] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[2] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[2] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[2] = 1;
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[2] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[2] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[2] = true;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[2] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[2] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[2] = false;

			m_zigBeeProfile1Params.OffsetStateBTS[3] = false;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[3] = 20.0E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[3] = 25.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[3] = 1.00E-3; 
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[3] = true;
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[3] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[3] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[3] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[3] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[3] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[3] = 1;
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[3] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[3] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[3] = true;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[3] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[3] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[3] = false;

			m_zigBeeProfile1Params.OffsetStateBTS[4] = false;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[4] = 25.0E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[4] = 30.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[4] = 1.00E-3; 
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[4] = true;
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[4] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[4] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[4] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[4] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[4] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[4] = 1;
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[4] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[4] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[4] = true;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[4] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[4] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[4] = false;

			m_zigBeeProfile1Params.OffsetStateBTS[5] = false;
			m_zigBeeProfile1Params.OffsetStartFrequencyBTS[5] = 30.0E+6;
			m_zigBeeProfile1Params.OffsetStopFrequencyBTS[5] = 35.0E+6;
			m_zigBeeProfile1Params.OffsetSweepTimeBTS[5] = 1.00E-3;
			m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS[5] = true;
			m_zigBeeProfile1Params.OffsetResolutionBWBTS[5] = 100.0E+3;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS[5] = false;
			m_zigBeeProfile1Params.OffsetVideoBWBTS[5] = 1.0E+6;
			m_zigBeeProfile1Params.OffsetVideoBWAutoBTS[5] = true;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS[5] = 10.0;
			m_zigBeeProfile1Params.OffsetMeasBWBTS[5] = 1;
			m_zigBeeProfile1Params.OffsetLimitAbsStartBTS[5] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopBTS[5] = -30.0;
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS[5] = true;
			m_zigBeeProfile1Params.OffsetLimitRelStartBTS[5] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopBTS[5] = -20;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS[5] = false;

			// Now for the MS parameters
			m_zigBeeProfile1Params.OffsetStateMS = m_zigBeeProfile1Params.OffsetStateBTS;
			// These assignments copy references, not contents. Each MS array is the same object as
			// its BTS array, so writing an element through either name changes both. Use Clone, as
			// the MSR initializer does, if the two must be able to differ.
			m_zigBeeProfile1Params.OffsetStartFrequencyMS = m_zigBeeProfile1Params.OffsetStartFrequencyBTS;
			m_zigBeeProfile1Params.OffsetStopFrequencyMS = m_zigBeeProfile1Params.OffsetStopFrequencyBTS;
			m_zigBeeProfile1Params.OffsetSweepTimeMS = m_zigBeeProfile1Params.OffsetSweepTimeBTS;
			m_zigBeeProfile1Params.OffsetSweepTimeAutoMS = m_zigBeeProfile1Params.OffsetSweepTimeAutoBTS;
			m_zigBeeProfile1Params.OffsetResolutionBWMS = m_zigBeeProfile1Params.OffsetResolutionBWBTS;
			m_zigBeeProfile1Params.OffsetResolutionBWAutoMS = m_zigBeeProfile1Params.OffsetResolutionBWAutoBTS;
			m_zigBeeProfile1Params.OffsetVideoBWMS = m_zigBeeProfile1Params.OffsetVideoBWBTS;
			m_zigBeeProfile1Params.OffsetVideoBWAutoMS = m_zigBeeProfile1Params.OffsetVideoBWAutoBTS;
			m_zigBeeProfile1Params.OffsetVbwRbwRatioMS = m_zigBeeProfile1Params.OffsetVbwRbwRatioBTS;
			m_zigBeeProfile1Params.OffsetMeasBWMS = m_zigBeeProfile1Params.OffsetMeasBWBTS;
			m_zigBeeProfile1Params.OffsetLimitAbsStartMS = m_zigBeeProfile1Params.OffsetLimitAbsStartBTS;
			m_zigBeeProfile1Params.OffsetLimitAbsStopMS = m_zigBeeProfile1Params.OffsetLimitAbsStopBTS;
			m_zigBeeProfile1Params.OffsetLimitAbsStopAutoMS = m_zigBeeProfile1Params.OffsetLimitAbsStopAutoBTS;
			m_zigBeeProfile1Params.OffsetLimitRelStartMS = m_zigBeeProfile1Params.OffsetLimitRelStartBTS;
			m_zigBeeProfile1Params.OffsetLimitRelStopMS = m_zigBeeProfile1Params.OffsetLimitRelStopBTS;
			m_zigBeeProfile1Params.OffsetLimitRelStopAutoMS = m_zigBeeProfile1Params.OffsetLimitRelStopAutoBTS;

			// The fail mask is built after the MS aliasing above, so it needs its own alias
			// assignment just below.
			m_zigBeeProfile1Params.OffsetLimitFailMaskBTS = new Enum[numTotalOffsets];
			for (int i = 0; i < numTotalOffsets; i++) 
			{
				// Every offset fails on either its absolute or its relative limit, because the
				// mask is FailMask.Both.
				m_zigBeeProfile1Params.OffsetLimitFailMaskBTS[i] = FailMask.Both;
			}
			// The MS fail mask is also the BTS array itself, so a change to one fail mask changes
			// the other.
			m_zigBeeProfile1Params.OffsetLimitFailMaskMS = m_zigBeeProfile1Params.OffsetLimitFailMaskBTS;
			// The two entries (one per channel entry) place offsets relative to the integration
			// bandwidth. The MSR defaults place them relative to the carrier edge.
			m_zigBeeProfile1Params.OffsetFreqDefineArray = new Enum [] { OffsetFreqDefineType.RelToInteg, OffsetFreqDefineType.RelToInteg};
				
			return;
		}
	}
}
