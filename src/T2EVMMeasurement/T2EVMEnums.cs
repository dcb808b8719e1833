#pragma warning disable 1591
#pragma warning disable 1587
namespace BriroDor.Measurements.T2EVMMeasurement
{
    using System;
    using System.Linq;
    using Keysight.Ccl.Api.UI;
    using WIN = System.Windows;

    /// <summary> 
    /// Enum for the adjust normalize ref value 
    /// </summary>
    public enum AdjustNormalizeYRefValueEnum
    {
        /// <summary>
        /// The members are numbered 0 to 3 by position, with Off as 0 and the default. Moving a
        /// member changes the value stored for it.
        /// </summary>
        Off,
        On,
        Wait,
        Done
    }


    /// <summary>
    /// Channel Frequency Response window Types 
    /// </summary>
    /// <remarks> 
    /// used in ActualWindowTypeEnum to choose what type of window the caller wants ActualWindowType to be (can be different from what to allowed to be)
    /// </remarks>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        /// <summary>
        /// These members are numbered 0 to 2 by position. AmpvsFreq is 0 and is the default.
        /// </summary>
        AmpvsFreq,
        PhasevsFreq,
        GDvsFreq
    }



    /// <summary> 
    /// FFT Start Position Enum 
    /// </summary>
    public enum FFTStartPosEnum
    {
        /// <summary>
        /// Each member names a start point in eighths, and its value equals its numerator. For
        /// example, (int)CP_3of8 is 3, and CP_8of8 is 8. Keep the order so this arithmetic holds.
        /// </summary>
        CP_0of8,
        CP_1of8,
        CP_2of8,
        CP_3of8,
        CP_4of8,
        CP_5of8,
        CP_6of8,
        CP_7of8,
        CP_8of8     /* used for getting similar profile effect like Time Sync Point as first (0%) */
    }



    /// <summary>
    /// Numbering starts at 1: Tx1Only is 1, Tx2Only is 2 and Tx1_Tx2 is 3. default(MISOModeEnum),
    /// which is 0, matches no named member.
    /// </summary>
    public enum MISOModeEnum
    {
        Tx1Only = 1,
        Tx2Only,
        Tx1_Tx2
    }



    /// <summary> 
    /// This enum defines the possible Marker traces 
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>
        /// Polar
        /// </summary>
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar,

        /// <summary> 
        /// MER vs Carrier 
        /// </summary> 
        [ScpiName("MVCarrier")]
        [GuiName("MER/EVM vs. C/F")]
        MERVsCarr,

        /// <summary> 
        /// AVCarr 
        /// </summary>
        [ScpiName("AVCarrier")]
        [GuiName("Amptd vs. Carrier;Tx1")]   
        AmpVsCarr,

        /// <summary>
        /// PVCarrier
        /// </summary>
        [ScpiName("PVCarrier")]
        [GuiName("Phase vs. Carrier;Tx1")]
        PhaseVsCarr,

        /// <summary>
        /// GVCarrier
        /// </summary>
        [ScpiName("GDVCarrier")]
        [GuiName("GD vs. Carrier;Tx1")]
        GDVsCarr,

        /// <summary>
        /// AVTime
        /// </summary>
        [ScpiName("AVTime")]
        [GuiName("Amptd vs. Time;Tx1")]
        AmpVsTime,

        /// <summary> 
        /// MVTime 
        /// </summary> 
        [ScpiName("MVTime")]
        [GuiName("MER vs. Time")]
        MERVsTime,

        /// <summary>
        /// A2VCarr
        /// </summary>
        [ScpiName("A2VCarrier")]
        [GuiName("Amptd vs. Carrier;Tx2")]
        Amp2VsCarr,

        /// <summary>
        /// P2VCarr
        /// </summary>
        [ScpiName("P2VCarrier")]
        [GuiName("Phase vs. Carrier;Tx2")]
        Phase2VsCarr,

        /// <summary>
        /// GD2Vcarr
        /// </summary>
        [ScpiName("GD2Vcarrier")]
        [GuiName("GD vs. Carrier;Tx2")]
        GD2VsCarr,
        /// <summary> 
        /// A2VTime
        /// </summary>
        [ScpiName("A2VTime")]
        [GuiName("Amptd vs. Time;Tx2")]
        Amp2VsTime
    }


    /// <summary> 
    /// Quad Window Types 
    /// </summary> 
    /// <remarks> 
    /// used in ActualWindowTypeEnum to choose what type of window the caller wants ActualWindowType to be (can be different from what to allowed to be)
    /// </remarks>
    public enum QuadWindowTypeEnum
    {
        /// <summary>
        /// The members are numbered 0 to 3 by position. MERVsCarrier is 0 and is the default.
        /// </summary>
        MERVsCarrier,
        PLPConfig,
        IqConstell,
        Numeric
    }



    /// <summary>
    /// Scale Type Enum 
    /// </summary>
    public enum ScaleType
    {
        /// <summary>
        /// Has a remote-command keyword and an on-screen label. MER is 0 and is the default.
        /// </summary>
        [ScpiName("MER")]
        [GuiName("MER")]
        MER,
        [ScpiName("EVM")]
        [GuiName("EVM")]
        EVM
    }



    /// <summary> 
    /// This enumeration defines the supported View Types in T2EVM measurement 
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// Polar is explicitly 0, and the rest follow by position, so BER is 8. Inserting a view
        /// moves every later value.
        /// </summary>
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar = 0,
        [ScpiName("IQERror")]
        [GuiName("I/Q Error")]
        IQError,
        [ScpiName("FREQuency")]
        [GuiName("Freq Response")]
        FreqResponse,
        [ScpiName("IMPulse")]
        [GuiName("Impulse Response")]
        ImpulseResp,
        [ScpiName("SIGNalling")]
        [GuiName("L1 Signalling")]
        L1Signalling,
        [ScpiName("MERMonitor")]
        [GuiName("MER Monitor")]
        MERMonitor,
        [ScpiName("NRESults")]
        [GuiName("Result Metrics")]
        NumericResults,
        [ScpiName("MERPlp")]
        [GuiName("PLP MER")]
        PLPMER,
        [ScpiName("BER")]
        [GuiName("BER")]
        BER
    }



    /// <summary> 
    /// AmptdRef reference position 
    /// </summary> 
    public enum XRefPosition
    {
        /// <summary> 
        /// Select to display the AmptdRef at left, X coordinate xMin 
        /// </summary>
        [ScpiName("LEFT")]
        Left = 0,

        /// <summary> 
        /// Select to display the AmptdRef at center, wmiddle of X coordinate 
        /// </summary>
        [ScpiName("CENTer")]
        Center = 5,

        /// <summary> 
        /// Select to display the AmptdRef at right, X coordinate xMax
        /// </summary>
        [ScpiName("RIGHt")]
        Right = 10
    }



    /// <summary> 
    /// This enumeration defines the supported XScale Types in T2EVM measurement 
    /// </summary>
    public enum XScaleType
    {
        /// <summary>
        /// Carrier is 0 and is the default. "FREQuency" is also the keyword of
        /// ViewType.FreqResponse, so the same keyword text appears in both enums.
        /// </summary>
        [ScpiName("CARRier")]
        [GuiName("Carrier")]
        Carrier,
        [ScpiName("FREQuency")]
        [GuiName("Freq")]
        Freq
    }



    /// <summary> 
    /// This enumeration defines the supported XScale Types in T2EVM measurement 
    /// </summary>
    public enum XScaleTypeForCIR
    {
        /// <summary>
        /// Time is 0 and is the default. Each member maps to its own remote-command keyword.
        /// </summary>
        [ScpiName("TIME")]
        [GuiName("Time")]
        Time,
        [ScpiName("DISTance")]
        [GuiName("Distance")]
        Distance
    }



    /// <summary> 
    /// AmptdRef reference position 
    /// </summary>
    public enum YRefPosition
    {
        /// <summary> 
        /// Select to display the amtptRef reference position at the top of the Y value 
        /// </summary>
        [ScpiName("TOP")]
        [GuiName("Top")]
        Top = 0,

        /// <summary> 
        /// Select to display the amtptRef reference position at the middle of the Y value 
        /// </summary>
        [ScpiName("CENTer")]
        [GuiName("Ctr")]
        Center = 5,

        /// <summary> 
        /// Select to display the amtptRef reference position at the bottom of the Y value 
        /// </summary>
        [ScpiName("BOTTom")]
        [GuiName("Bottom")]
        Bottom = 10
    }



   /// <summary>
   /// The remote-command keyword "BLDPc" belongs to BLDPC, and "BBCH" belongs to BBCH. BLDPC is 0
   /// and is the default.
   /// </summary>
   public enum enumBERCountType
   {
        [ScpiName("BLDPc")]
        [GuiName("Before LDPC")]
        BLDPC,
        [ScpiName("BBCH")]
        [GuiName("Before BCH")]
        BBCH
   }

   /// <summary>
   /// Normal is explicitly 0, so it is also the default value. Extended follows as 1.
   /// </summary>
   public enum enumCarrierMode
   {
       Normal = 0,
       Extended,
   }

   /// <summary>
   /// Normal is explicitly 0 and the default. Short follows as 1.
   /// </summary>
   public enum enumFECType
   {
       Normal = 0,
       Short
   }

   /// <summary>
   /// Each value equals the carrier count in the name, so a cast gives the count directly. For
   /// example, (int)car_num8k is 8192. No member is 0, so default(enumFFTSize) matches no named
   /// member.
   /// </summary>
   public enum enumFFTSize
   {
       car_num1k = 1024,
       car_num2k = 2048,
       car_num4k = 4096,
       car_num8k = 8192,
       car_num16k = 16384,
       car_num32k = 32768
   }

   /// <summary>
   /// The values are not contiguous and are not indices, so do not iterate over them as a range.
   /// GI_19_128 is 7 and GI_19_256 is 14, so a cast does not give the exact fraction named. No
   /// member is 0.
   /// </summary>
   public enum enumGaurdInterval
   {
       GI_4 = 4,
       GI_19_128 = 7,
       GI_8 = 8,
       GI_19_256 = 14,
       GI_16 = 16,
       GI_32 = 32,
       GI_128 = 128
   }

   /// <summary>
   /// BPSK is explicitly 0, and the rest follow by position up to QAM64, which is 3. Keep this
   /// order so the numeric values stay the same.
   /// </summary>
   public enum enumL1PostMod
   {
       BPSK = 0,
       QPSK,
       QAM16,
       QAM64
   }

   /// <summary>
   /// OFF is explicitly 0 and the default. The combined modes follow by position up to L1ACE_ACETR,
   /// which is 7. A member inserted in the middle shifts every value after it.
   /// </summary>
   public enum enumPAPR
   {
       OFF = 0,
       ACE,
       TR,
       ACE_TR,
       L1ACE_P2TR,
       L1ACE_ACE,
       L1ACE_TR,
       L1ACE_ACETR
   }
}
#pragma warning restore 1591
#pragma warning restore 1587
