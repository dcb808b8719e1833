/*
 * Declares the setting and view enums for this measurement. Each member carries a ScpiName token,
 * and some also carry a GuiName label. Several enums repeat the same token sets under different
 * names. A value of one therefore cannot be cast to another by its number without checking both
 * declarations.
 */
using BriroDor.Measurements.Sem;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.Sem;

namespace BriroDor.Measurements.RLRhoCdma1xev {
    #region MeasurementControl Enum

    public enum SpectralInversion
    {
        [ScpiName("NORMal")]
        Normal,

        [ScpiName("INVert")]
        Invert

    }

    /// <summary>
    /// Channel_by_channel is 0 and Global is 1 here. That is the reverse of the timing estimation
    /// enum further down, which uses the same GLOBal and CHANnel tokens.
    /// </summary>
    public enum TimingEstimationEnum
    {
        [ScpiName("CHANnel")]
        Channel_by_channel,

        [ScpiName("GLOBal")]
        Global

    }

    public enum VecConstlnEnum
    {

        [ScpiName("VC")]
        [GuiName("Vec & Constln")]
        VecAndConstln = 0,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector = 1,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(ViewSelect), which is 0, matches no member.
    /// </summary>
    public enum ViewSelect
    {
        [ScpiName("POLar")]
        IQPolar = 1,

        [ScpiName("TABLe")]
        OneSlotMetrics = 2,

        [ScpiName("CPATable")]
        ChannelMetrics = 3,

        [ScpiName("SPATable")]
        SummaryMetrics = 4,

        [ScpiName("ERRor")]
        ErrorVsTime = 5,

        [ScpiName("QUAD")]
        QuadView = 6,

        [ScpiName("CDPower")]
        CDPower = 7
    }
    //Added for making Center,Right,Left and Top, Bottom  consistent across different measurements
    public enum YRefPosition
    {
        /// <summary>
        /// Top, Center and Bottom are spaced as 0, 5 and 10, so an integer cast yields a named
        /// member only for those three values. XRefPosition below uses the same spacing.
        /// </summary>
        [ScpiName("TOP")]
        Top = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("BOTTom")]
        Bottom = 10,
    }

    //Added for making Center,Right,Left and Top, Bottom  consistent across different measurements
    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        Left = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("RIGHt")]
        Right = 10,
    }
    #endregion

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum
    {
        [ScpiName("NORMal")]
        Normal,

        [ScpiName("INVert")]
        Invert
    };

       public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_IFGainState
    {
        [ScpiName("AUTO")]
        Auto,

        [ScpiName("LOW")]
        LowGain,

        [ScpiName("HIGH")]
        HighGain
    };

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType
    {
        [ScpiName("PILot")]
        Pilot,

        [ScpiName("APILot")]
        AuxPilot
    }

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation
    {
        [ScpiName("GLOBal")]
        Global,

        [ScpiName("CHANnel")]
        Ch_by_Ch
    };

    public enum RhoCdma1xevResultIqOffsetType
    {
        [ScpiName("STANdard")]
        Standard,

        [ScpiName("EXCLude")]
        Exclude
    }

    /// <summary>
    /// Free carries the token IMM and Period carries FRAMe. Member names and tokens differ, so
    /// lookups must go through the attribute rather than the member name.
    /// </summary>
    public enum TrigSource
    {
        [ScpiName("IMM")]
        Free,

        [ScpiName("LINE")]
        Line,

        [ScpiName("EXT1")]
        ExtRear,

        [ScpiName("EXT2")]
        ExtFront,

        [ScpiName("VIDeo")]
        Video,

        [ScpiName("RFBurst")]
        RFBurst,

        [ScpiName("FRAMe")]
        Period,

        [ScpiName("IF")]
        IF
    }
  
}
