/*
 * Defines the value sets for the 1xEV-DO code domain power measurements, covering forward link and
 * reverse link (RL) variants. Members with a ScpiName map to a command keyword, and a GuiName adds
 * a screen label. Similar types such as ViewSelect and RLViewSelect, or MarkerTrace and
 * RLMarkerTrace, share keywords but assign them different numbers, so values must be converted by
 * keyword or name, never by cast.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public enum ActiveDataChannel
    {
        [ScpiName("AUTO")]
        Auto = 0,
        [ScpiName("PREDefined")]
        Predef = 1
    };

    public enum BurstType
    {
        [ScpiName("PILot")]
        Pilot = 0,
        [ScpiName("MAC")]
        MAC = 1,
        [ScpiName("DATA")]
        Data = 2,
        [ScpiName("PREamble")]
        Preamble = 3
    }

    public enum CodeOrder
    {
        [ScpiName("HADamard")]
        [GuiName("Hadmard")]
        Hadmard = 0,

        [ScpiName("BREVerse")]
        [GuiName("Bit Reverse")]
        BitReverse = 1
    }

    public enum DataModSchemeType
    {
        [ScpiName("QPSK")]
        QPSK = 0,
        [ScpiName("OPSK")]
        OPSK = 1,
        /// <summary>
        /// QAM16 is sent as the keyword QAM, while QAM64 keeps QAM64.
        /// </summary>
        [ScpiName("QAM")]
        QAM16 = 2,
        [ScpiName("QAM64")]
        QAM64 = 3,
        [ScpiName("AUTO")]
        Auto = 4
    };

    public enum DataPreDefine
    {
        /// <summary>
        /// Values 0 to 5 follow declaration order, and the OFF choice is 5.
        /// </summary>
        [ScpiName("B4")]
        predefActiveChanST2DataB4 = 0,
        [ScpiName("Q4")]
        predefActiveChanST2DataQ4 = 1,
        [ScpiName("Q2")]
        predefActiveChanST2DataQ2 = 2,
        [ScpiName("Q4Q2")]
        predefActiveChanST2DataQ4Q2 = 3,
        [ScpiName("E4E2")]
        predefActiveChanST2DataE4E2 = 4,
        [ScpiName("OFF")]
        predefActiveChanST2DataOFF = 5
    }

    public enum DemodBitsFormatType
    {
        [ScpiName("BIN")]
        [GuiName("BIN")]
        BINARY_FORMAT = 0,

        [ScpiName("HEX")]
        [GuiName("HEX")]
        HEX_FORMAT = 1
    }

    public enum MacPosition
    {
        [ScpiName("FULL")]
        FULL = 0,
        [ScpiName("HS1")]
        HS1 = 1,
        [ScpiName("HS2")]
        HS2 = 2
    }

    public enum MarkerTrace
    {
        /// <summary>
        /// Values are 2 and 5 to 8, so 0, 1, 3 and 4 name no trace.
        /// </summary>
        [ScpiName("CDPower")]
        CodeDomainPower = 2,
        [ScpiName("POLar")]
        Polar = 5,
        [ScpiName("CPOWer")]
        ChipPower = 6,
        [ScpiName("SPOWer")]
        SlotPower = 7,
        [ScpiName("CDError")]
        CodeDomainError = 8
    }

    public enum IQBranch
    {
        [ScpiName("IPH")]
        [GuiName("I")]
        IPH = 0,

        [ScpiName("QPH")]
        [GuiName("Q")]
        QPH = 1
    }

    /// <summary>
    /// Adds IQC = 2 to the two IQBranch members, which keep the same values and keywords here, so
    /// an IQBranch value converts through its integer unchanged.
    /// </summary>
    public enum RLIQBranch
    {
        [ScpiName("IPH")]
        [GuiName("I")]
        IPH = 0,

        [ScpiName("QPH")]
        [GuiName("Q")]
        QPH = 1,

        [ScpiName("IQCombined")]
        [GuiName("IQC")]
        IQC = 2
    }

    public enum RLMeasType
    {
        /// <summary>
        /// Abs is 2 and Rel is 0, so 1 is unnamed and a default RLMeasType is Rel.
        /// </summary>
        [ScpiName("ABSolute")]
        [GuiName("Abs")]
        Abs = 2,

        [ScpiName("RELative")]
        [GuiName("Rel")]
        Rel = 0
    }

    // this enum is only used by the old RL measurement
    public enum OldMeasResultsType
    {
        /// <summary>
        /// The keywords ABS and REL also appear in MeasResultsType, where they map to 4 and 5
        /// instead of 0 and 1.
        /// </summary>
        [ScpiName("ABS")]
        ABS = 0,
        [ScpiName("REL")]
        Rel = 1
    }

    public enum MeasResultsType
    {
        [ScpiName("RLOG")]
        RelativeLog =0,
        [ScpiName("RLINear")]
        RelativeLinear =1,
        [ScpiName("ALOG")]
        AbsoluteLog =2,
        [ScpiName("ALINear")]
        AbsoluteLinear = 3,
        [ScpiName("ABS")]
        Abs = 4,
        [ScpiName("REL")]
        Rel = 5
    }

    public enum RLFreqTolerance
    {
        [ScpiName("NARRow")]
        [GuiName("Narrow")]
        Narrow = 0,

        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal = 1,

        [ScpiName("WIDE")]
        [GuiName("Wide")]
        Wide = 2
    }

    public enum RLSyncType
    {
        [ScpiName("PILot")]
        [GuiName("PiLot")]
        PiLot = 0,

        [ScpiName("APILot")]
        [GuiName("APiLot")]
        APiLot = 1,
    }

    public enum RLActiveCodeChan
    {
        [ScpiName("AUTO")]
        [GuiName("Auto")]
        Auto = 0,

        [ScpiName("COMBination")]
        [GuiName("Combination")]
        Combination = 1,

        [ScpiName("PREDefined")]
        [GuiName("Predefined")]
        Predefined = 2,
    }

    public enum ViewSelect
    {
        /// <summary>
        /// Numbering starts at 1, so a default (zero) ViewSelect names no view.
        /// </summary>
        [ScpiName("PGRaph")]
        CDPandMetric = 1,	// CDP/CT and Metrics
        [ScpiName("CDPError")]
        CdpAndCde = 2,		// CDP/CT and CDE
        [ScpiName("CDQView")]
        QuadView = 3,		// I/Q Error Quad Graph
        [ScpiName("DBITs")]
        ChanBits = 4,		// Demodulated Channel Bits
        [ScpiName("MDDBits")]
        MuxDataBits = 5		// Multiplex Data Bits 
    }

    public enum Spectrum
    {
        [ScpiName("NORMal")]
        Normal = 0,

        [ScpiName("INVert")]
        Invert = 1
    }

    // RL Reverse link view
    public enum RLViewSelect
    {
        [ScpiName("PGRaph")]
        CDPandMetric = 1,	// CDP/CT and Metrics
        [ScpiName("CDPError")]
        CdpAndCde = 2,		// CDP/CT and CDE
        /// <summary>
        /// From here the values differ from ViewSelect. ChanBits is 5 here but 4 there, so views do
        /// not convert by cast.
        /// </summary>
        [ScpiName("SEVM")]
        IQErrorQuadView = 3,		// I/Q Error Quad Graph
        [ScpiName("QUAD")]
        QuadView = 4,		// I/Q Error Quad Graph
        [ScpiName("DBITs")]
        ChanBits = 5,		// Demodulated Channel Bits
    }

    // all the possible marker traces for RL measurement
    public enum RLMarkerTrace
    {
        /// <summary>
        /// Polar is 8 even though it is declared last. The values skip 0, 1, 3, 4, 11 and 12.
        /// </summary>
        [ScpiName("CDPower")]
        CodeDomainPower = 2,
        [ScpiName("EVM")]
        EVM = 5,
        [ScpiName("MERRor")]
        MagError = 6,
        [ScpiName("PERRor")]
        PhaseError = 7,
        [ScpiName("SPOWer")]
        SymbolPower = 9,
        [ScpiName("CPOWer")]
        ChipPower = 10,
        [ScpiName("CDError")]
        CodeDomainError = 13,
        [ScpiName("POLar")]
        Polar = 8
    }

    // Paging commands for traces with variable length knobs
    public enum PagingType
    {
        /// <summary>
        /// Values run 0 to 5 in declaration order.
        /// </summary>
        PrevPage=0,
        NextPage,
        ScrollUp,
        ScrollDown,
        FirstPage,
        LastPage
    }

    // RL modulation format of demodulated data packets
    public enum ModFormat
    {
        NOT_SPECIFIED = 0,  // Required for initialization
        /// <summary>
        /// NONE and DEFAULT follow NOT_SPECIFIED as 1 and 2.
        /// </summary>
        NONE,
        DEFAULT,
        /// <summary>
        /// Each unvalued member after an explicit one counts up from it. So BPSK_MINUS45 is 14,
        /// QPSK_PLUS45 is 21, QAM16 is 32, QAM4 is 37 and PAM4_Q is 42.
        /// </summary>
        BPSK_I = 11,         // BpskIPhase
        BPSK_Q,             // BpskQPhase
        BPSK_PLUS45,        // BpskPlus45
        BPSK_MINUS45,       // BpskMinus45
        QPSK = 20,          // Qpsk
        QPSK_PLUS45,        // QpskPlus45
        PSK8 = 22,          // Psk8
        QAM8 = 30,          // Qam8
        QAM8_PLUS45,        // Qam8Plus45
        QAM16,              // Qam16
        QAM32,              // Qam32
        QAM64,              // Qam64
        QAM128,             // Qam128
        QAM256,             // Qam256
        QAM4,               // Qam4
        PAM4_I = 41,         // Pam4IPositive
        PAM4_Q,             // Pam4QPositive
        TBD = 90,
        DETECTION_FAILED = 92,   
        NOT_EXIST = 99
    };

    // OaBar display control for packed mode traces
    public enum PackedMode
    {
        /// <summary>
        /// OFF is 0, so a default PackedMode is OFF.
        /// </summary>
        [ScpiName("OFF")]
        OFF = 0, 
        [ScpiName("PKM1")]
        PKM1 = 1
    };
}
