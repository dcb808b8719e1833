/*
 * Declares the option enums for the EVM digital video measurement: views, scales, markers, window
 * layouts and signal parameters such as FFT size, guard interval and code rate. Members with SCPI
 * and GUI attributes carry the keywords and labels used to select them. Some enums use their
 * integer value as data, for example the FFT size or the guard-interval divisor, so those numbers
 * must not be renumbered. Two of the enums repeat names and members from the
 * DigitalCATVEvmMeasurement namespace but are separate types.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.BackusDsp;
using BriroDor.Dsp;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// The values 0, 5 and 10 put Center midway between Top and Bottom.
    /// </summary>
    public enum YRefPosition
    {
        [ScpiName("TOP"), GuiName("Top")]
        Top = 0,
        [ScpiName("CENTer"), GuiName("Ctr")]
        Center = 5,
        [ScpiName("BOTTom"), GuiName("Bottom")]
        Bottom = 10
    }

    /// <summary>
    /// This uses the same 0, 5, 10 positions as YRefPosition for the horizontal axis.
    /// </summary>
    public enum XRefPosition : int
        {
            [ScpiName("LEFT")]
            Left = 0,
            [ScpiName("CENTer")]
            Center = 5,
            [ScpiName("RIGHt")]
            Right = 10
        };


    /// <summary>
    /// Log is shown as "MER Monitor" with keyword MERMonitor. PeakTable takes implicit value 8 and
    /// has no SCPI or GUI attributes.
    /// </summary>
    public enum ViewType
    {
        [ScpiName("POLar"), GuiName("Polar")]
        Polar,
        [ScpiName("IQERror"), GuiName("I/Q Error")]
        IQError,

        [ScpiName("FREQuency"), GuiName("Freq Response")]
        FreqResponse,

        [ScpiName("IMPulse"), GuiName("Impulse Response")]
        ImpulseResp,

        [ScpiName("TPS"), GuiName("TPS Decoding")]
        TPSDecoding,

        [ScpiName("BER"), GuiName("BER")]
        BER,

        [ScpiName("MERMonitor"), GuiName("MER Monitor")]
        Log,

        [ScpiName("NRESults"), GuiName("Result Metrics")]
        NumericResults,

        PeakTable
    }    

    public enum ScaleType
    {
        [ScpiName("MER"), GuiName("MER")]
        MER,
        [ScpiName("EVM"), GuiName("EVM")]
        EVM
    }    

    public enum XScaleType
    {
        [ScpiName("CARRier"), GuiName("Carrier")]
        Carrier,
        [ScpiName("FREQuency"), GuiName("Freq")]
        Freq
    }

    public enum XScaleTypeForCIR
    {
        [ScpiName("TIME"), GuiName("Time")]
        Time,
        [ScpiName("DISTance"), GuiName("Distance")]
        Distance
    }

    /// <summary>
    /// These four states carry no attributes, and nothing in the enum enforces an order between
    /// them.
    /// </summary>
    public enum AdjustNormalizeYRefValueEnum
    {
        Off,
        On,
        Wait,
        Done
    }
////////////////////////For IQ Error
    public enum IqErrorQuadWindowTypeEnum : int
    {
        MERVsCarrier = 0,
        Spectrum = 1,
        IqConstell = 2,
        PkMetrics = 3
    }
////////////////////////For Freq Response

    public enum ChannelFreqResponseWindowTypeEnum : int
    {
        AmpvsFreq = 0,
        PhasevsFreq = 1,
        GDvsFreq = 2
    }
//////////////////////////For Constln Tap Review
    public enum VecConstlnEnum
    {
        [ScpiName("VCONstln"), GuiName("Vec&&Constln")]
        VecAndConstln = 0,
        [ScpiName("VECTor"), GuiName("Vector")]
        Vector = 1,
        [ScpiName("CONStln"), GuiName("Constellation")]
        Constln = 2
    }
//////////////////////////For Marker Trace
    public enum MarkerTrace
    {
        [ScpiName("POLar"), GuiName("Polar")]
        Polar = 0,
        /// <summary>
        /// MER Monitor and EVM View exchange
        /// </summary>
        [ScpiName("MVCarrier"), GuiName("MER/EVM vs. C/F")]
        MERVsCarr = 1,
        [ScpiName("SPECtrum"), GuiName("Spectrum")]
        Spectrum = 2,
        [ScpiName("AVCarrier"), GuiName("Amptd vs. Carrier")]
        AmpVsCarr = 3,
        [ScpiName("PVCarrier"), GuiName("Phase vs. Carrier")]
        PhaseVsCarr = 4,
        [ScpiName("GDVCarrier"), GuiName("GD vs. Carrier")]
        GDVsCarr = 5,
        [ScpiName("AVTime"), GuiName("Amptd vs. Time")]
        AmpVsTime = 6,
        [ScpiName("MVTime"), GuiName("MER vs. Time")]
        MERVsTime = 7
    }
    /////////////////////////////////////////////
    ///EVM File Enum
    ///////////////////////////////////////

    public enum enumAlpha
    {
        Alpha_1 = 1,
        Alpha_2,
        Alpha_4 = 4
     };
    public enum enumInnerInterleaver   
    {
        Native,
        InDepth
    };
    /// <summary>
    /// Each value equals its carrier count, so (int)car_num8k gives 8192.
    /// </summary>
    public enum enumFFTSize
    {
        car_num2k = 2048,
        car_num4k = 4096,
        car_num8k = 8192
    };
    public enum enumEVMRef
    {
        [ScpiName("RMS"), GuiName("RMS")]
        RMS,
        [ScpiName("MAX"), GuiName("Max")]
        MAX
    };
    /// <summary>
    /// These have no attributes: QPSK is 0, QAM16 is 1, QAM64 is 2.
    /// </summary>
    public enum enumModFormat
    {
        QPSK,
        QAM16,
        QAM64,
    }
    ///////////////////////////////////////////
    ///BER File Enum
    //////////////////////////////////////////
    public enum FFTStartPosEnum
    {
        CP_0of8,
        CP_1of8,
        CP_2of8,
        CP_3of8,
        CP_4of8,
        CP_5of8,
        CP_6of8,
        CP_7of8,
        CP_8of8,
    }
    /// <summary>
    /// The GUI labels pair each count point, before Viterbi or before RS, with the HP or LP stream.
    /// </summary>
    public enum enumBERCountType
    {
        [ScpiName("HBViterbi"), GuiName("Before Viterbi (HP)")]
        HBViterbi = 0,
        [ScpiName("HBRS"), GuiName("Before RS (HP)")]
        HBRS = 1,
        [ScpiName("LBViterbi"), GuiName("Before Viterbi (LP)")]
        LBViterbi = 2,
        [ScpiName("LBRS"), GuiName("Before RS (LP)")]
        LBRS = 3
    }
    /// <summary>
    /// The integer value equals the suffix, so casting GI_16 gives 16.
    /// </summary>
    public enum enumGaurdInterval : int
    {
        GI_4 = 4,
        GI_8 = 8,
        GI_16 = 16,
        GI_32 = 32
    }
    /// <summary>
    /// The values are implicit, 0 to 4, and do not encode the rate itself; CR_3of4 is 2.
    /// </summary>
    public enum enumCodeRate : int
    {
        CR_1of2,
        CR_2of3,
        CR_3of4,
        CR_5of6,
        CR_7of8
    }
    /// <summary>
    /// MEAS_BURST and BluntForce share STD's value 0, so converting 0 to a name may give any of the
    /// three. BluntForce repeats STD's attributes.
    /// </summary>
    public enum enumIQMismatchEstType : int
    {
        [ScpiName("STD"), GuiName("Standard")]
        STD = 0,
        [ScpiName("FAST"), GuiName("Fast")]
        FAST = 1,
        MEAS_BURST = STD,
        [ScpiName("STD"), GuiName("Standard")]
        BluntForce = STD,
    }
    ///////////////////////////////////////////
    ///TPS File Enum
    //////////////////////////////////////////
    public enum enumTransmission
    {
        NonHierarchical,
        Hierarchical
    }
    /// <summary>
    /// This type is distinct from the same-named enum in DigitalCATVEvmMeasurement even though the
    /// members and attributes match, so the two cannot be used in place of each other without a
    /// cast.
    /// </summary>
    public enum enumSpectrum
    {
        [ScpiName("NORMal"), GuiName("Normal")]
        Normal,
        [ScpiName("INVert"), GuiName("Invert")]
        Invert
    }
    /// <summary>
    /// This also repeats its counterpart in DigitalCATVEvmMeasurement as a separate type.
    /// </summary>
    public enum enumPayload
    {
        [ScpiName("NULL"), GuiName("Null")]
        NULL,
        [ScpiName("DATA"), GuiName("Data")]
        DATA
    };
}
