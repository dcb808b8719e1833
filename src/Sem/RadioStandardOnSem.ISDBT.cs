/*
 * Builds, once, the ISDB-T spectrum emission mask parameter sets held in static fields of
 * RadioStandardOnSem. InitializeStandardISDBT first allocates all eighteen RadioStdDependentParams
 * objects and then fills them through ten per-variant setters. Each setter passes its variant's
 * limit table to setIsdbtCommonParams: channel width and span, plus six offset segments with
 * on/off state, frequency range and relative limits. setIsdbtCommonParams adds the fixed filter,
 * detector and absolute-limit settings and makes the MS offset settings share the BTS arrays. The
 * setters write into objects that already exist, so allocation has to come first.
 */
using System;

using BriroDor.Vsa;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Sem;


namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Functions to return collection of SemParams objects for all standard settings
    /// </summary>
    public static partial class RadioStandardOnSem
    {
        #region Standard ISDBT functions
        #region Output Power Radio Standard Parameters
        /// <summary>
        /// Fills the ISDB-T tables on first call; later calls do nothing.
        /// </summary>
        private static void InitializeStandardISDBT()
        {
            // Only the first field is tested. That is enough because createIsdbtRadioParams
            // assigns it along with the rest before any setter runs.
            if (m_isdbtBw6MHz_JEITA_LowPwr_Params != null)
                return;

            // Must come before the setters, because every setter writes into these objects instead
            // of creating new ones.
            createIsdbtRadioParams();

            // Fills nine sets: the JEITA power classes, the 30/40/50 dB masks and the ABNT masks.
            // The calls below fill the other nine.
            setIsdbtEmission6MHz_Params();
            setIsdbtEmission1Segment_Params();
            setIsdbtEmission3Segment_Params();
            setIsdbtEmission1Segment_LowPwr_Params();
            setIsdbtEmission1Segment_MidPwr_Params();
            setIsdbtEmission1Segment_HighPwr_Params();
            setIsdbtEmission3Segment_LowPwr_Params();
            setIsdbtEmission3Segment_MidPwr_Params();
            setIsdbtEmission3Segment_HighPwr_Params();
            setIsdbtEmission13Segment_LowPwr_Params();
        }

        /// <summary>
        /// Gives each of the eighteen ISDB-T fields a new, empty object. The setters called next
        /// overwrite the settings, so a field added here also needs its own setter call.
        /// </summary>
        private static void createIsdbtRadioParams()
        {
            // ISDBT measurement parameters
            m_isdbtBw6MHz_JEITA_LowPwr_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_JEITA_MidPwr_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_JEITA_HighPwr_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_30dB_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_40dB_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_50dB_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_ABNT_NonCritical_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_ABNT_SubCritical_Params = new RadioStdDependentParams();
            m_isdbtBw6MHz_ABNT_Critical_Params = new RadioStdDependentParams();
            m_isdbtsb_1Segment_Params = new RadioStdDependentParams();
            m_isdbtsb_3Segment_Params = new RadioStdDependentParams();
            m_isdbtsb_1Segment_LowPwr_Params = new RadioStdDependentParams();
            m_isdbtsb_1Segment_MidPwr_Params = new RadioStdDependentParams();
            m_isdbtsb_1Segment_HighPwr_Params = new RadioStdDependentParams();
            m_isdbtsb_3Segment_LowPwr_Params = new RadioStdDependentParams();
            m_isdbtsb_3Segment_MidPwr_Params = new RadioStdDependentParams();
            m_isdbtsb_3Segment_HighPwr_Params = new RadioStdDependentParams();
            m_isdbtmm_LowPwr_Params = new RadioStdDependentParams();
        }

        /// <summary>
        /// All nine masks here share a 5.6 MHz integration bandwidth, a 6 MHz span and the same
        /// first three offset ranges. They differ in reference type, which offsets are on, and the
        /// relative limits further out.
        /// </summary>
        private static void setIsdbtEmission6MHz_Params()
        {
            // Worked trace: offset one runs from 2.79 to 2.86 MHz, and its limit slopes from -27.4
            // to -47.4 dB. Each stop frequency equals the next start, so offsets one to four join
            // without gaps up to 15 MHz. Offsets five and six stay off, with placeholder limits of
            // 50. This is one of only two sets that also supplies channel and offset sweep times.
            setIsdbtCommonParams(m_isdbtBw6MHz_JEITA_LowPwr_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                new double[] { 0.6081824, 0.0034 },
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                new double[] { 5.5066666666666665E-3, 0.011, 0.1067872, 0.8354528, 0.001, 0.001 },
                new double[] { -27.4, -47.4, -54.4, -57.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -57.4, -57.4, 50.0, 50.0 });

            // Matches the low-power set except for offset four, which goes down to -73.4 dB
            // instead of -57.4 dB. No sweep times are passed, so those fields keep whatever the
            // new object holds.
            setIsdbtCommonParams(m_isdbtBw6MHz_JEITA_MidPwr_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -27.4, -47.4, -54.4, -73.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -73.4, -73.4, 50.0, 50.0 });

            setIsdbtCommonParams(m_isdbtBw6MHz_JEITA_HighPwr_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -27.4, -47.4, -54.4, -77.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -77.4, -77.4, 50.0, 50.0 });

            // The 30, 40 and 50 dB masks differ only in the offset-four floor: -57.4, -67.4 and
            // -77.4 dB. The 30 dB mask is numerically the same as JEITA low power without its
            // sweep times, and the 50 dB mask is the same as JEITA high power.
            setIsdbtCommonParams(m_isdbtBw6MHz_30dB_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -27.4, -47.4, -54.4, -57.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -57.4, -57.4, 50.0, 50.0 });

            setIsdbtCommonParams(m_isdbtBw6MHz_40dB_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -27.4, -47.4, -54.4, -67.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -67.4, -67.4, 50.0, 50.0 });

            setIsdbtCommonParams(m_isdbtBw6MHz_50dB_Params, RefType.AbsPower, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 4.36e+6, 6.00e+6, 6.00e+6 },
                new double[] { 2.86e+6, 3.00e+6, 4.36e+6, 1.50e+7, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -27.4, -47.4, -54.4, -77.4, 50.0, 50.0 },
                new double[] { -47.4, -54.4, -77.4, -77.4, 50.0, 50.0 });

            // The ABNT masks use RefType.Psd and turn on all six offsets. The six ranges join from
            // 2.79 MHz to 15 MHz, and the limits start at 0 dB at the channel edge.
            setIsdbtCommonParams(m_isdbtBw6MHz_ABNT_NonCritical_Params, RefType.Psd, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, true, true },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6 },
                new double[] { 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6, 1.50e+7 },
                null,
                new double[] { 0, -20.0, -27.0, -36.0, -53.0, -83.0 },
                new double[] { -20.0, -27.0, -36.0, -53.0, -83.0, -83.0 });

            setIsdbtCommonParams(m_isdbtBw6MHz_ABNT_SubCritical_Params, RefType.Psd, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, true, true },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6 },
                new double[] { 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6, 1.50e+7 },
                null,
                new double[] { 0, -20.0, -34.0, -43.0, -60.0, -90.0 },
                new double[] { -20.0, -34.0, -43.0, -60.0, -90.0, -90.0 });

            // Critical matches sub-critical for the first three offsets. It departs from offset
            // four onward: -50, -67 and -97 dB against -43, -60 and -90 dB.
            setIsdbtCommonParams(m_isdbtBw6MHz_ABNT_Critical_Params, RefType.Psd, 5.6e6, 6.0e6,
                null,
                new bool[] { true, true, true, true, true, true },
                new double[] { 2.79e+6, 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6 },
                new double[] { 2.86e+6, 3.00e+6, 3.15e+6, 4.5e+6, 9.0e+6, 1.50e+7 },
                null,
                new double[] { 0, -20.0, -34.0, -50.0, -67.0, -97.0 },
                new double[] { -20.0, -34.0, -50.0, -67.0, -97.0, -97.0 });
        }

        /// <summary>
        /// One-segment base mask: 433 kHz integration bandwidth in a 2 MHz span. Offset four runs
        /// from 1.79 MHz to 3 MHz and stays at -50 dB.
        /// </summary>
        private static void setIsdbtEmission1Segment_Params()
        {
            // Worked trace: offset one covers 220 to 290 kHz and falls from 0 to -20 dB. Offset
            // two continues to -30 dB at 360 kHz.
            setIsdbtCommonParams(m_isdbtsb_1Segment_Params, RefType.AbsPower, 4.33e5, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 220000, 290000, 360000, 1.79e+6, 6.00e+6, 6.00e+6 },
                new double[] { 290000, 360000, 1.79e+6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { 0, -20.0, -30.0, -50.0, -50.0, -50.0 },
                new double[] { -20.0, -30.0, -50.0, -50.0, -50.0, -50.0 });
        }

        /// <summary>
        /// Three-segment base mask: 1.29 MHz integration bandwidth in a 2 MHz span. Its offsets
        /// start at 650 kHz and reach the same 0/-20/-30/-50 dB steps as the one-segment mask.
        /// </summary>
        private static void setIsdbtEmission3Segment_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_3Segment_Params, RefType.AbsPower, 1.29e6, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 650000, 720000, 790000, 2.22e+6, 6.00e+6, 6.00e+6 },
                new double[] { 720000, 790000, 2.22e+6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { 0, -20.0, -30.0, -50.0, -50.0, -50.0 },
                new double[] { -20.0, -30.0, -50.0, -50.0, -50.0, -50.0 });
        }

        /// <summary>
        /// The three one-segment power classes use identical ranges and share -16.3, -36.3 and
        /// -46.3 dB for the first three limits. Only the flat offset-four level changes: -52.0 dB
        /// low, -53.6 dB mid, -57.6 dB high.
        /// </summary>
        private static void setIsdbtEmission1Segment_LowPwr_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_1Segment_LowPwr_Params, RefType.AbsPower, 4.33e5, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 220000, 290000, 360000, 1.17e6, 6.00e+6, 6.00e+6 },
                new double[] { 290000, 360000, 1.17e6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -16.3, -36.3, -46.3, -52.0, 50.0, 50.0 },
                new double[] { -36.3, -46.3, -52.0, -52.0, 50.0, 50.0 });
        }

        private static void setIsdbtEmission1Segment_MidPwr_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_1Segment_MidPwr_Params, RefType.AbsPower, 4.33e5, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 220000, 290000, 360000, 1.17e6, 6.00e+6, 6.00e+6 },
                new double[] { 290000, 360000, 1.17e6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -16.3, -36.3, -46.3, -53.6, 50.0, 50.0 },
                new double[] { -36.3, -46.3, -53.6, -53.6, 50.0, 50.0 });
        }

        /// <summary>
        /// High-power class of the one-segment mask. It differs from the low and mid classes only
        /// in its -57.6 dB offset-four level.
        /// </summary>
        private static void setIsdbtEmission1Segment_HighPwr_Params()
        {
            // As in the other power classes, offset four here runs from 1.17 MHz to 3 MHz.
            setIsdbtCommonParams(m_isdbtsb_1Segment_HighPwr_Params, RefType.AbsPower, 4.33e5, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 220000, 290000, 360000, 1.17e6, 6.00e+6, 6.00e+6 },
                new double[] { 290000, 360000, 1.17e6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -16.3, -36.3, -46.3, -57.6, 50.0, 50.0 },
                new double[] { -36.3, -46.3, -57.6, -57.6, 50.0, 50.0 });
        }

        /// <summary>
        /// The three-segment power classes share ranges and the -21, -41 and -51 dB steps. The
        /// offset-four level is -61.0 dB for low, -45.1 dB for mid and -71.0 dB for high.
        /// </summary>
        private static void setIsdbtEmission3Segment_LowPwr_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_3Segment_LowPwr_Params, RefType.AbsPower, 1.29e6, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 650000, 720000, 790000, 2.22e+6, 6.00e+6, 6.00e+6 },
                new double[] { 720000, 790000, 2.22e+6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -21.0, -41.0, -51.0, -61.0, 50.0, 50.0 },
                new double[] { -41.0, -51.0, -61.0, -61.0, 50.0, 50.0 });
        }

        private static void setIsdbtEmission3Segment_MidPwr_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_3Segment_MidPwr_Params, RefType.AbsPower, 1.29e6, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 650000, 720000, 790000, 2.22e+6, 6.00e+6, 6.00e+6 },
                new double[] { 720000, 790000, 2.22e+6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -21.0, -41.0, -51.0, -45.1, 50.0, 50.0 },
                new double[] { -41.0, -51.0, -45.1, -45.1, 50.0, 50.0 });
        }

        private static void setIsdbtEmission3Segment_HighPwr_Params()
        {
            setIsdbtCommonParams(m_isdbtsb_3Segment_HighPwr_Params, RefType.AbsPower, 1.29e6, 2.0e6,
                null,
                new bool[] { true, true, true, true, false, false },
                new double[] { 650000, 720000, 790000, 2.22e+6, 6.00e+6, 6.00e+6 },
                new double[] { 720000, 790000, 2.22e+6, 3.00e+6, 1.50e+7, 1.50e+7 },
                null,
                new double[] { -21.0, -41.0, -51.0, -71.0, 50.0, 50.0 },
                new double[] { -41.0, -51.0, -71.0, -71.0, 50.0, 50.0 });
        }

        /// <summary>
        /// Thirteen-segment low-power mask: 14.182 MHz integration bandwidth in a 14.5 MHz span.
        /// Offsets one to four run from 7.073413 MHz up to 15 MHz. Offset three goes from -58.5 dB
        /// up to -57.4 dB, and offset four then stays flat at -57.4 dB.
        /// </summary>
        private static void setIsdbtEmission13Segment_LowPwr_Params()
        {
            // The channel and offset sweep times are the same arrays of values used by JEITA low
            // power.
            setIsdbtCommonParams(m_isdbtmm_LowPwr_Params, RefType.AbsPower, 1.4182e7, 1.45e7,
                new double[] { 0.6081824, 0.0034 },
                new bool[] { true, true, true, true, false, false },
                new double[] { 7.073413e6, 7.144841e6, 7.287698e6, 8.644841e6, 6.00e+6, 6.00e+6 },
                new double[] { 7.144841e6, 7.287698e6, 8.644841e6, 1.50e+7, 1.50e+7, 1.50e+7 },
                new double[] { 5.5066666666666665E-3, 0.011, 0.1067872, 0.8354528, 0.001, 0.001 },
                new double[] { -31.5, -51.5, -58.5, -57.4, 50.0, 50.0 },
                new double[] { -51.5, -58.5, -57.4, -57.4, 50.0, 50.0 });
        }

        /// <summary>
        /// Sets the settings shared by all ISDBT standards; the MS settings are the BTS settings.
        /// Sweep times are only set when given.
        /// </summary>
        private static void setIsdbtCommonParams(RadioStdDependentParams radioParams, RefType measType,
            double chanIntegBW, double chanSpan, double[] chanSweepTime,
            bool[] offsetStateBTS, double[] offsetStartFrequenciesBTS, double[] offsetStopFrequenciesBTS,
            double[] offsetSweepTimesBTS, double[] offsetLimitRelStartBTS, double[] offsetLimitRelStopBTS)
        {
            // Every setter call supplies six entries for each offset array and two for the channel
            // settings, matching the fixed-size arrays built below.
            radioParams.MeasType = measType;
            // Both channel entries get the same value. For example, 5.6e6 becomes { 5.6e6, 5.6e6
            // }.
            radioParams.ChanIntegBW = new double[2] { chanIntegBW, chanIntegBW };
            radioParams.ChanSpan = new double[2] { chanSpan, chanSpan };
            // A null argument leaves ChanSweepTime as it was. The auto flag on the next line is
            // set to true either way.
            if (chanSweepTime != null)
                radioParams.ChanSweepTime = chanSweepTime;
            radioParams.ChanSweepTimeAuto = new bool[2] { true, true };
            // RBW 10 kHz and VBW 1 kHz, with their auto flags off, give the stated VBW/RBW ratio
            // of 0.1 (1e3 / 10e3). Changing one of these without the others breaks that agreement.
            radioParams.ChanResolutionBW = new double[2] { 10e3, 10e3 };
            radioParams.ChanResolutionBWAuto = new bool[2] { false, false };
            radioParams.ChanVideoBW = new double[2] { 1e3, 1e3 };
            radioParams.ChanVideoBWAuto = new bool[2] { false, false };
            radioParams.ChanVbwRbwRatio = new double[2] { 0.1, 0.1 };
            radioParams.ChanVbwRbwRatioAuto = new bool[2] { false, false };
            // The filter alpha is stored even though the RRC filter is turned off.
            radioParams.RrcFilter = false;
            radioParams.FilterAlpha = 0.22;
            radioParams.ViewSelection = ViewSelectionEnum.AbsPwrFreq;
            radioParams.ViewNumSelection = 1;
            // The channel is measured with an RMS detector and the offsets with a peak detector.
            radioParams.ChannelDetector = DetectorMode.Rms;
            radioParams.OffsetDetector = DetectorMode.Peak;

            // The caller's arrays are stored by reference, not copied. Each setter builds new
            // arrays per call, so no two parameter sets share them.
            radioParams.OffsetStateBTS = offsetStateBTS;
            radioParams.OffsetStartFrequencyBTS = offsetStartFrequenciesBTS;
            radioParams.OffsetStopFrequencyBTS = offsetStopFrequenciesBTS;
            // use conservative sweep times (assume the shortest durations)
            if (offsetSweepTimesBTS != null)
                radioParams.OffsetSweepTimeBTS = offsetSweepTimesBTS;
            // Offset sweep times are set to auto for all six offsets, whether or not explicit
            // times were given.
            radioParams.OffsetSweepTimeAutoBTS = new bool[6] { true, true, true, true, true, true };
            radioParams.OffsetResolutionBWBTS = new double[6] { 10e3, 10e3, 10e3, 10e3, 10e3, 10e3 };
            radioParams.OffsetResolutionBWAutoBTS = new bool[6] { false, false, false, false, false, false };
            radioParams.OffsetVideoBWBTS = new double[6] { 1e3, 1e3, 1e3, 1e3, 1e3, 1e3 };
            radioParams.OffsetVideoBWAutoBTS = new bool[6] { false, false, false, false, false, false };
            radioParams.OffsetVbwRbwRatioBTS = new double[6] { 0.1, 0.1, 0.1, 0.1, 0.1, 0.1 };
            radioParams.OffsetMeasBWBTS = new int[6] { 1, 1, 1, 1, 1, 1 };
            // Every offset gets an absolute limit of 50 at both ends, with auto off. The relative
            // limits passed in carry the actual mask shape.
            radioParams.OffsetLimitAbsStartBTS = new double[6] { 50, 50, 50, 50, 50, 50 };
            radioParams.OffsetLimitAbsStopBTS = new double[6] { 50, 50, 50, 50, 50, 50 };
            radioParams.OffsetLimitAbsStopAutoBTS = new bool[6] { false, false, false, false, false, false };
            // Start and stop limits pair up by index. For example, JEITA low power's offset two
            // goes from -47.4 to -54.4 dB.
            radioParams.OffsetLimitRelStartBTS = offsetLimitRelStartBTS;
            radioParams.OffsetLimitRelStopBTS = offsetLimitRelStopBTS;
            radioParams.OffsetLimitRelStopAutoBTS = new bool[6] { false, false, false, false, false, false };

            // Each MS setting is assigned the same array object as its BTS counterpart. Changing
            // an element through one side therefore changes the other.
            radioParams.OffsetStateMS = radioParams.OffsetStateBTS;
            radioParams.OffsetStartFrequencyMS = radioParams.OffsetStartFrequencyBTS;
            radioParams.OffsetStopFrequencyMS = radioParams.OffsetStopFrequencyBTS;
            // If no offset sweep times were passed, this copies whatever OffsetSweepTimeBTS
            // already held.
            radioParams.OffsetSweepTimeMS = radioParams.OffsetSweepTimeBTS;
            radioParams.OffsetSweepTimeAutoMS = radioParams.OffsetSweepTimeAutoBTS;
            radioParams.OffsetResolutionBWMS = radioParams.OffsetResolutionBWBTS;
            radioParams.OffsetResolutionBWAutoMS = radioParams.OffsetResolutionBWAutoBTS;
            radioParams.OffsetVideoBWMS = radioParams.OffsetVideoBWBTS;
            radioParams.OffsetVideoBWAutoMS = radioParams.OffsetVideoBWAutoBTS;
            radioParams.OffsetVbwRbwRatioMS = radioParams.OffsetVbwRbwRatioBTS;
            radioParams.OffsetMeasBWMS = radioParams.OffsetMeasBWBTS;
            radioParams.OffsetLimitAbsStartMS = radioParams.OffsetLimitAbsStartBTS;
            radioParams.OffsetLimitAbsStopMS = radioParams.OffsetLimitAbsStopBTS;
            radioParams.OffsetLimitAbsStopAutoMS = radioParams.OffsetLimitAbsStopAutoBTS;
            radioParams.OffsetLimitRelStartMS = radioParams.OffsetLimitRelStartBTS;
            radioParams.OffsetLimitRelStopMS = radioParams.OffsetLimitRelStopBTS;
            radioParams.OffsetLimitRelStopAutoMS = radioParams.OffsetLimitRelStopAutoBTS;

            // Every offset fails only against the absolute limit. The MS side shares this same
            // array.
            radioParams.OffsetLimitFailMaskBTS = new Enum[6] { FailMask.AbsoluteLimit, FailMask.AbsoluteLimit, FailMask.AbsoluteLimit, FailMask.AbsoluteLimit, FailMask.AbsoluteLimit, FailMask.AbsoluteLimit };
            radioParams.OffsetLimitFailMaskMS = radioParams.OffsetLimitFailMaskBTS;
        }
        #endregion
        #endregion
    }
}
