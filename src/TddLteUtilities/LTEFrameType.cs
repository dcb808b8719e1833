/*
 * Models LTE frame timing at 30720000 samples per second as nested inclusive sample ranges: a
 * frame of ten subframes, each of two slots, each of seven or six symbols depending on the cyclic
 * prefix setting. LTEFrame's constructor builds this tree top-down, so every child's position is
 * derived from its parent's StartTs. LTETimeRuler gives every level its start and end samples and
 * their conversion to seconds. ConfigFrameType2 then stores an uplink/downlink pattern and a
 * special-subframe split, and locates the DwPTS, guard and UpPTS ranges by reading symbol ends
 * from subframe 1. PRACHFormat and NPrachFormat hold fixed preamble lengths, and
 * LTEFrameTypeExpert bundles one frame per prefix setting with both preamble tables.
 */
using System;

namespace BriroDor.Measurements.TddLteUtilities
{
    /// <summary>
    /// Lengths of the special subframe's three parts, in symbols. TotalLen is their sum, for
    /// example 3 + 10 + 1 = 14 for the first normal-prefix row.
    /// </summary>
    public class SpecialSubframeConfig
    {
        public SpecialSubframeConfig(int dwPtsLenInSymbol, int guardInSymbol, int upPtsInSymbol)
        {
            m_dwInSymb = dwPtsLenInSymbol;
            m_guardInSymb = guardInSymbol;
            m_upInSymb = upPtsInSymbol;
        }
        public int DwPTSLen
        {
            get
            {
                return m_dwInSymb;
            }
        }
        public int GPLen
        {
            get
            {
                return m_guardInSymb;
            }
        }
        public int UpPTSLen
        {
            get
            {
                return m_upInSymb;
            }
        }
        public int TotalLen
        {
            get
            {
                return m_dwInSymb + m_guardInSymb + m_upInSymb;
            }
        }
        private int m_dwInSymb;
        private int m_guardInSymb;
        private int m_upInSymb;
    }
    /// <summary>
    /// Preamble timing is given in samples, and the seconds properties multiply by 1 / 30720000, so
    /// (3168 + 24576) samples gives about 0.903 ms.
    /// </summary>
    public class PRACHInfo
    {
        public PRACHInfo(int cpLength, int sequenceLength, int offsetSamples = 0)
        {
            m_samplesInCyclicPrefix = cpLength;
            m_samplesInSequence = sequenceLength;
            m_offsetSamples = offsetSamples;
        }
        public double PrachLengthinSeconds
        {
            get
            {
                return (m_samplesInCyclicPrefix + m_samplesInSequence) * m_timePerSample;
            }
        }
        public double OffsetinSeconds
        {
            get
            {
                return m_offsetSamples * m_timePerSample;
            }
        }
        private int m_samplesInCyclicPrefix;
        private int m_samplesInSequence;
        private int m_offsetSamples;
        /// <summary>
        /// Captured from LTEFrame.SampleRate when the object is built, so a later change to that
        /// static field does not affect existing instances.
        /// </summary>
        private double m_timePerSample = 1.0 / LTEFrame.SampleRate;
    }
    public class PRACHFormat
    {
        public PRACHFormat()
        {
            // Five fixed formats indexed 0 to 4. Only the last has a nonzero start offset, 4832
            // samples, which is about 0.157 ms.
            PreambleFormat = new PRACHInfo[5];
            PreambleFormat[0] = new PRACHInfo(3168, 24576);
            PreambleFormat[1] = new PRACHInfo(21024, 24576);
            PreambleFormat[2] = new PRACHInfo(6240, 49152);
            PreambleFormat[3] = new PRACHInfo(21024, 49152);
            PreambleFormat[4] = new PRACHInfo(448, 4096, 4832);
        }
        #region member variables
        PRACHInfo[] PreambleFormat;
        #endregion
        /// <summary>
        /// Indices outside 0 to 4 throw an ArgumentException rather than an array index error.
        /// </summary>
        public PRACHInfo this[int iFormatIndex]
        {
            get
            {
                if (iFormatIndex < 0 || iFormatIndex > 4)
                {
                    throw new ArgumentException();
                }
                return PreambleFormat[iFormatIndex];
            }
        }
    }
    public class NPrachFormat
    {
        public NPrachFormat()
        {
            // Two formats that share a 40960-sample sequence and differ only in prefix length. The
            // indexer accepts only 0 and 1.
            m_preambleFormat = new PRACHInfo[2];
            m_preambleFormat[0] = new PRACHInfo(2048, 40960, 0);
            m_preambleFormat[1] = new PRACHInfo(8192, 40960, 0);
        }
        #region member variables
        PRACHInfo[] m_preambleFormat;
        #endregion
        public PRACHInfo this[int iFormatIndex]
        {
            get
            {
                if (iFormatIndex < 0 || iFormatIndex > 1)
                {
                    throw new ArgumentException();
                }
                return m_preambleFormat[iFormatIndex];
            }
        }
    }
    public class LTEFrame
    {
        /// <summary>
        /// SamplesPerFrame is computed once, at type initialization, from the two values above:
        /// 30720000 × 0.01 = 307200. The sizes below divide it, giving 30720 samples per subframe
        /// and 15360 per slot.
        /// </summary>
        public static double SampleRate = 30720000;
        public static double FrameLength = 0.01;
        public static int SamplesPerFrame = (int)(SampleRate * FrameLength);
        public static int SubFramesPerFrame = 10;
        public static int SlotsPerSubFrame = 2;
        /// <summary>
        /// 153600 samples. Used to copy the first special subframe's ranges into the second half
        /// frame.
        /// </summary>
        private int SamplesPerHalfFrame = (LTEFrame.SamplesPerFrame) / 2;
        #region constructor
        public LTEFrame(int iCpConfig)
        {
            // Both configs default to 0. The six special-subframe rulers hold 0 for start and end
            // until ConfigFrameType2 fills them.
            m_dwGpUpConfig = 0;
            m_ulDlConfig = 0;
            m_dwPTS1 = new LTETimeRuler();
            m_gp1 = new LTETimeRuler();
            m_upPTS1 = new LTETimeRuler();
            m_dwPTS2 = new LTETimeRuler();
            m_gp2 = new LTETimeRuler();
            m_upPTS2 = new LTETimeRuler();
            InitFrame(iCpConfig);
        }

        #endregion
        /// <summary>
        /// Each subframe's StartTs and EndTs must be set before InitSubframe, because the slots and
        /// symbols below take their positions from the parent's StartTs. Subframe k covers k ×
        /// 30720 through k × 30720 + 30719, inclusive. iCpConfig is passed down unchecked here;
        /// values other than 0 or 1 throw an ArgumentException in Slot.InitSlot.
        /// </summary>
        private void InitFrame(int iCpConfig)
        {
            m_cpConfig = iCpConfig;
            m_subFrames = new SubFrame[SubFramesPerFrame];
            for (int counter = 0; counter < m_subFrames.Length; counter++)
            {
                m_subFrames[counter] = new SubFrame();
                m_subFrames[counter].StartTs = counter * SamplesPerFrame / SubFramesPerFrame;
                m_subFrames[counter].EndTs = m_subFrames[counter].StartTs + SamplesPerFrame / SubFramesPerFrame - 1;
                m_subFrames[counter].InitSubframe(m_cpConfig, counter);
            }
        }
        #region member variables
        private SubFrame[] m_subFrames;
        int m_cpConfig;
        private int m_ulDlConfig;
        private int m_dwGpUpConfig;
        private LTETimeRuler m_dwPTS1;
        private LTETimeRuler m_gp1;
        private LTETimeRuler m_upPTS1;
        private LTETimeRuler m_dwPTS2;
        private LTETimeRuler m_gp2;
        private LTETimeRuler m_upPTS2;
        #endregion
        public SubFrame this[int subFrameIdx]
        {
            get
            {
                if (subFrameIdx < 0 || subFrameIdx >= m_subFrames.Length)
                {
                    throw new ArgumentException();
                }
                return m_subFrames[subFrameIdx];
            }
        }
        #region public methods
        /// <summary>
        /// Looks up the type in row m_ulDlConfig of the seven-row table. A subframe index outside 0
        /// to 9 returns D, while a configuration outside 0 to 6 throws IndexOutOfRangeException
        /// from the array access.
        /// </summary>
        public SubframeType IsSubframeUlOrDl(int subFrameIndex)
        {
            SubframeType[,] subFrameType = new SubframeType[,]  { 
                                    //subframe                D,              S,               U,              U,                 U,             D,             S,              U,                  U,           U
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.U, SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.U}, //config0
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.D, SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.D}, //config1
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.D, SubframeType.D}, //config2
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.U, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D}, //config3
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D}, //config4
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D, SubframeType.D}, //config5
                                    {SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.U, SubframeType.D, SubframeType.S, SubframeType.U, SubframeType.U, SubframeType.D}, //config6
            };
            if (subFrameIndex >= 0 && subFrameIndex < SubFramesPerFrame)
            {
                return subFrameType[m_ulDlConfig, subFrameIndex];
            }
            return SubframeType.D;
        }
        /// <summary>
        /// Selects row m_dwGpUpConfig from the normal table when m_cpConfig is 0, and from the
        /// extended table for any other prefix setting. The normal table has rows 0 to 9 and the
        /// extended table rows 0 to 8; other indices throw IndexOutOfRangeException.
        /// </summary>
        public SpecialSubframeConfig DwGPUpLengthDetail()
        {
            int[,] normalCfg = new int[,]
                                {
                                  //dw  GP   Up
                                    {3, 10,   1},
                                    {9,  4,   1},
                                   {10,  3,   1},
                                   {11,  2,   1},
                                   {12,  1,   1},
                                    {3,  9,   2},
                                    {9,  3,   2},
                                   {10,  2,   2},
                                   {11,  1,   2},
                                    {6,  6,   2},
                                };
            int[,] extendCfg = new int[,]
                                {
                                  //dw  GP   Up
                                    {3, 8,  1},
                                    {8, 3,  1},
                                    {9, 2,  1},
                                   {10, 1,  1},
                                    {3, 7,  2},
                                    {8, 2,  2},
                                    {9, 1,  2},
                                    {5, 5,  2},
                                    {9, 1,  2},
                                };
            SpecialSubframeConfig sfConfig;
            if (m_cpConfig == 0)
            {
                sfConfig = new SpecialSubframeConfig(normalCfg[m_dwGpUpConfig, 0], normalCfg[m_dwGpUpConfig, 1], normalCfg[m_dwGpUpConfig, 2]);
                return sfConfig;
            }
            else
            {
                return new SpecialSubframeConfig(extendCfg[m_dwGpUpConfig, 0], extendCfg[m_dwGpUpConfig, 1], extendCfg[m_dwGpUpConfig, 2]);
            }
        }

        /// <summary>
        /// Stores both configs, then places the special subframe's parts in subframe 1 by symbol
        /// count. A count below the slot's symbol number ends in slot 0; otherwise it ends in slot
        /// 1 at index count − symbols − 1. Example with normal prefix and special config 0: DwPTS
        /// is 3 symbols and ends at 30720 + 2208 + 2192 + 2192 − 1 = 37311. The guard reaches 13
        /// symbols, so it ends at symbol 5 of slot 1, sample 59247. UpPTS then runs to 61439, the
        /// subframe's last sample, which makes it 2192 samples, or one symbol, long.
        /// </summary>
        public void ConfigFrameType2(int ulDlConfig, int dwGpUpConfig)
        {
            m_ulDlConfig = ulDlConfig;
            m_dwGpUpConfig = dwGpUpConfig;
            m_dwPTS1.StartTs = SamplesPerFrame / SubFramesPerFrame;
            int ts = DwGPUpLengthDetail().DwPTSLen;
            int symbol = m_subFrames[1][0].SymbolNumber;
            if (ts < symbol)
            {
                m_dwPTS1.EndTs = m_subFrames[1][0][ts - 1].EndTs;
            }
            else
            {
                m_dwPTS1.EndTs = m_subFrames[1][1][ts - symbol - 1].EndTs;
            }
            m_gp1.StartTs = m_dwPTS1.EndTs + 1;
            // The guard end is counted from the subframe start, so its symbol count is DwPTS plus
            // guard, not the guard alone.
            SpecialSubframeConfig config = DwGPUpLengthDetail();
            ts = config.DwPTSLen + config.GPLen;
            symbol = m_subFrames[1][0].SymbolNumber;
            if (ts < symbol)
            {
                m_gp1.EndTs = m_subFrames[1][0][ts - 1].EndTs;
            }
            else
            {
                m_gp1.EndTs = m_subFrames[1][1][ts - symbol - 1].EndTs;
            }
            m_upPTS1.StartTs = m_gp1.EndTs + 1;
            m_upPTS1.EndTs = m_subFrames[1].EndTs;
            // Configurations whose subframe 6 is also special repeat the same layout exactly half
            // a frame later. For the other configurations, the second rulers get start 0 and end
            // −1, which IntervalTs reports as 0 samples.
            if (this.IsSubframeUlOrDl(6) == SubframeType.S)
            {
                m_dwPTS2.StartTs = m_dwPTS1.StartTs + SamplesPerHalfFrame;
                m_dwPTS2.EndTs = m_dwPTS1.EndTs + SamplesPerHalfFrame;
                m_gp2.StartTs = m_gp1.StartTs + SamplesPerHalfFrame;
                m_gp2.EndTs = m_gp1.EndTs + SamplesPerHalfFrame;
                m_upPTS2.StartTs = m_upPTS1.StartTs + SamplesPerHalfFrame;
                m_upPTS2.EndTs = m_upPTS1.EndTs + SamplesPerHalfFrame;
            }
            else
            {
                m_dwPTS2.StartTs = 0;
                m_dwPTS2.EndTs = -1;
                m_gp2.StartTs = 0;
                m_gp2.EndTs = -1;
                m_upPTS2.StartTs = 0;
                m_upPTS2.EndTs = -1;
            }
        }
        public LTETimeRuler DwPTS1Info
        {
            get { return m_dwPTS1; }
        }
        public LTETimeRuler GP1Info
        {
            get { return m_gp1; }
        }
        public LTETimeRuler UpPTS1Info
        {
            get { return m_upPTS1; }
        }
        public LTETimeRuler DwPTS2Info
        {
            get { return m_dwPTS2; }
        }
        public LTETimeRuler UpPTS2Info
        {
            get { return m_upPTS2; }
        }
        #endregion
    }
    #region helper classes
    /// <summary>
    /// InitSubframe must run after StartTs is set, since the two slots are placed at StartTs and
    /// StartTs + 15360 and each spans 15360 samples.
    /// </summary>
    public class SubFrame : LTETimeRuler
    {
        public void InitSubframe(int CpConfig, int iIndex)
        {
            m_iSubframeIndexInFrame = iIndex;
            m_slots = new Slot[LTEFrame.SlotsPerSubFrame];
            for (int counter = 0; counter < m_slots.Length; counter++)
            {
                m_slots[counter] = new Slot();
                m_slots[counter].StartTs = this.StartTs + counter * this.m_samplesPerSlot;
                m_slots[counter].EndTs = m_slots[counter].StartTs + this.m_samplesPerSlot - 1;
                m_slots[counter].InitSlot(CpConfig);
            }
        }
        public Slot this[int slotIndex]
        {
            get
            {
                if (slotIndex < 0 || slotIndex >= m_slots.Length)
                {
                    throw new ArgumentException();
                }
                return m_slots[slotIndex];
            }
        }
        #region member variables
        private Slot[] m_slots;
        private readonly int m_samplesPerSlot = LTEFrame.SamplesPerFrame / LTEFrame.SubFramesPerFrame / LTEFrame.SlotsPerSubFrame;
        private int m_iSubframeIndexInFrame;
        #endregion
    }
    public class Slot : LTETimeRuler
    {
        public int SymbolNumber
        {
            get
            {
                return m_symbolNumber;
            }
        }
        /// <summary>
        /// Rejects cpConfig values other than 0 and 1 with an ArgumentException, and, like the
        /// subframe, needs StartTs set first. Symbols are laid end to end: with setting 0, the
        /// seven lengths are 2208 followed by six of 2192; with setting 1, there are six of 2560.
        /// Both layouts sum to 15360, the slot length.
        /// </summary>
        public void InitSlot(int cpConfig)
        {
            if (cpConfig < 0 || cpConfig > 1)
            {
                throw new ArgumentException();
            }
            int currentSymbolStartTs = 0;
            if (cpConfig == 0)
            {
                m_symbolNumber = 7;
                m_symbols = new Symbol[7];

                for (int counter = 0; counter < 7; counter++)
                {
                    m_symbols[counter] = new Symbol();
                    m_symbols[counter].InitSymbol(cpConfig, counter);
                    m_symbols[counter].StartTs = this.StartTs + currentSymbolStartTs;
                    m_symbols[counter].EndTs = m_symbols[counter].StartTs + m_symbols[counter].SymbolLength - 1;
                    currentSymbolStartTs += m_symbols[counter].SymbolLength;
                }
            }
            else
            {
                m_symbolNumber = 6;
                m_symbols = new Symbol[6];
                for (int counter = 0; counter < 6; counter++)
                {
                    m_symbols[counter] = new Symbol();
                    m_symbols[counter].InitSymbol(cpConfig, counter);
                    m_symbols[counter].StartTs = this.StartTs + currentSymbolStartTs;
                    m_symbols[counter].EndTs = m_symbols[counter].StartTs + m_symbols[counter].SymbolLength - 1;
                    currentSymbolStartTs += m_symbols[counter].SymbolLength;
                }
            }

        }
        public Symbol this[int symbolIndex]
        {
            get
            {
                if (symbolIndex < 0 || symbolIndex >= m_symbols.Length)
                {
                    throw new ArgumentException();
                }
                return m_symbols[symbolIndex];
            }
        }
        #region member variables
        private Symbol[] m_symbols;
        private int m_symbolNumber;
        #endregion
    }
    public class Symbol : LTETimeRuler
    {
        /// <summary>
        /// Samples in one symbol: the 2048 useful samples plus the prefix set by InitSymbol. The
        /// prefix is 0 until InitSymbol runs.
        /// </summary>
        public int SymbolLength
        {
            get
            {
                return m_usefulLen + m_cpLen;
            }
        }
        /// <summary>
        /// With CpConfig 0, the first symbol of a slot gets a 160-sample prefix and the rest get
        /// 144. Any other value gives 512 for every symbol.
        /// </summary>
        public void InitSymbol(int CpConfig, int index)
        {
            m_symbolIndexInSlot = index;
            if (CpConfig == 0)
            {
                if (index == 0)
                {
                    m_cpLen = 160;
                }
                else
                {
                    m_cpLen = 144;
                }
            }
            else
            {
                m_cpLen = 512;
            }
        }
        #region member variables
        private const int m_usefulLen = 2048;
        private int m_cpLen;
        private int m_symbolIndexInSlot;
        #endregion
    }

    /// <summary>
    /// An inclusive sample range from StartTs to EndTs within a frame. IntervalTs counts both ends,
    /// so 0..30719 is 30720 samples.
    /// </summary>
    public class LTETimeRuler
    {
        public int StartTs
        {
            get
            {
                return m_startSample;
            }
            set
            {
                m_startSample = value;
            }
        }
        public int EndTs
        {
            get
            {
                return m_endSample;
            }
            set
            {
                m_endSample = value;
            }
        }
        public int IntervalTs
        {
            get
            {
                // A start after the end means an empty range, so the length is 0 rather than
                // negative.
                if (m_startSample > m_endSample)
                {
                    return 0;
                }
                return m_endSample - m_startSample + 1;
            }
        }
        public double IntervalSeconds
        {
            get
            {
                return (IntervalTs * m_timePerSample);
            }
        }
        public double StartSeconds
        {
            get
            {
                return (m_startSample * m_timePerSample);
            }
        }
        /// <summary>
        /// Uses EndTs + 1 so the time marks the end of the last sample; for 0..30719 that is
        /// exactly 1 ms.
        /// </summary>
        public double EndSeconds
        {
            get
            {
                return ((m_endSample + 1) * m_timePerSample);
            }
        }
        #region member variables
        private int m_startSample;
        private int m_endSample;
        private double m_timePerSample = 1.0 / LTEFrame.SampleRate;
        #endregion
    }
    #endregion
    /// <summary>
    /// Builds both prefix variants up front: index 0 with 7 symbols per slot, and index 1 with 6.
    /// </summary>
    public class LTEFrameTypeExpert
    {
        public LTEFrameTypeExpert()
        {
            m_lteFrames = new LTEFrame[2];
            m_lteFrames[0] = new LTEFrame(0);
            m_lteFrames[1] = new LTEFrame(1);
            m_prach = new PRACHFormat();
            m_nPrach = new NPrachFormat();
        }
        LTEFrame[] m_lteFrames;
        PRACHFormat m_prach;
        NPrachFormat m_nPrach;
        public PRACHFormat PRACH
        {
            get
            {
                return m_prach;
            }
        }
        public NPrachFormat NPrach
        {
            get
            {
                return m_nPrach;
            }
        }
        /// <summary>
        /// PreCpLengthMode.Normal selects the frame built with setting 0, and every other value
        /// selects the setting-1 frame. The frames are held and returned by reference, so
        /// ConfigFrameType2 called through one caller changes what every other caller reads.
        /// </summary>
        public LTEFrame this[PreCpLengthMode cplengthmode]
        {
            get
            {
                if (cplengthmode == PreCpLengthMode.Normal)
                {
                    return m_lteFrames[0];
                }
                else
                {
                    return m_lteFrames[1];
                }
            }
        }
    }
}
