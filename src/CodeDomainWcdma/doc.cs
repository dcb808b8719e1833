using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Measurement Results Display mode.
    /// </summary>
    public enum MeasResultsType
    {
        /// <summary>
        /// Absolute is the first member and so has the value 0, which makes it the default for an
        /// unset field of this type.
        /// </summary>
        [EnumGuiName("Absolute")]
        [ScpiName("ABSolute")]
        ABSOLUTE,

        /// <summary>
        /// The screen label comes from the shared resource key CommonRelative while the remote
        /// command name stays RELative.
        /// </summary>
        [EnumGuiName("CommonRelative")]
        [ScpiName("RELative")]
        RELATIVE,
    }

    /// <summary>
    /// Modulation format ID
    /// ModFormatID: Full Auto
    /// ModFormatID: Semi Auto
    /// ModFormatID: User Entry
    /// </summary>
    public enum ModFormatIdModeType
    {
        /// <summary>
        /// Full Auto and Semi Auto take the values 0 and 1 by position.
        /// </summary>
        FULL_AUTO,  //!<  Full Auto
        SEMI_AUTO,  //!<  Semi Auto
        /// <summary>
        /// User Entry is pinned to 9, so the values are not contiguous; code that uses the value as
        /// an index or a loop bound will skip 2 to 8.
        /// </summary>
        USER_ENTRY = 9,  //!<  User Entry
    }

    /// <summary>
    /// The slot analysis selection.
    ///
    /// Slot Analysis Free Run
    /// Slot Analysis Desired Slot
    /// </summary>
    public enum SlotAnalysisModeType
    {
        /// <summary>
        /// Free Run is 0 and is therefore the default for an unset slot analysis mode.
        /// </summary>
        FREE_RUN,  //!<  Free Run
        DESIRED_SLOT,  //!<  Desired Slot
    }

    /// <summary>
    /// The format of the slot to be used in the 3GPP FDD lower link measurement.
    /// values represent the physical layer slot format of the downlink DPDCH/DPCCH
    /// as specified in 3GPP TS 25.211.
    /// </summary>
    public enum SlotFormatType
    {
        /// <summary>
        /// Automatically determine based on Open/Closed loop selection
        /// </summary>
        [GuiName("Auto")]
        [ScpiName("AUTO")]
        SLOT_FORMAT_AUTO,

        /// <summary>
        /// Slot Format 0
        /// </summary>
        [GuiName("SF0")]
        [ScpiName("SF0")]
        SLOT_FORMAT0,

        /// <summary>
        /// Slot Format 1
        /// </summary>
        [GuiName("SF1")]
        [ScpiName("SF1")]
        SLOT_FORMAT1,

        /// <summary>
        /// Slot Format 2
        /// </summary>
        [GuiName("SF2")]
        [ScpiName("SF2")]
        SLOT_FORMAT2,

        /// <summary>
        /// Slot Format 3
        /// </summary>
        [GuiName("SF3")]
        [ScpiName("SF3")]
        SLOT_FORMAT3,

        /// <summary>
        /// Slot Format 4
        /// </summary>
        [GuiName("SF4")]
        [ScpiName("SF4")]
        SLOT_FORMAT4,

        /// <summary>
        /// Slot Format 5
        /// </summary>
        [GuiName("SF5")]
        [ScpiName("SF5")]
        SLOT_FORMAT5
    }

    /// <summary>
    /// Spectrum Inversion
    /// </summary>
    public enum SpectrumType
    {
        /// <summary>
        /// Invert comes first and is 0, so an unset spectrum setting reads as inverted rather than
        /// normal.
        /// </summary>
        [EnumGuiName("Invert")]
        [ScpiName("INVert")]
        INVERT,

        /// <summary>
        /// Normal is 1; reordering these two members would change which one a default field holds.
        /// </summary>
        [EnumGuiName("Normal")]
        [ScpiName("NORMal")]
        NORMAL,
    }

    /// <summary>
    /// Timing Detection mode type
    ///
    /// TDPCH: Full Auto
    /// TDPCH: User Entry
    /// </summary>
    public enum TDpchDetectionModeType
    {
        /// <summary>
        /// Full Auto is 0 by position and so is the default.
        /// </summary>
        FULL_AUTO,  //!<  Full Auto
        /// <summary>
        /// User Entry is pinned to 9 to match the same value in the modulation format mode enum;
        /// the two enums share the values 0 and 9.
        /// </summary>
        USER_ENTRY = 9,  //!<  User Entry
    }

    /// <summary>
    /// Only remote command names are given here, with no screen label attribute; GLOBAL is 0 and
    /// therefore the default.
    /// </summary>
    public enum TimingEstimationType
    {
        /// <summary>
        /// Timing estimation uses all Walsh codes to find synchronization channel.
        /// </summary>
        [ScpiName("GLOBal")]
        GLOBAL,

        /// <summary>
        /// Timing estimation uses minimum only one Walsh code to find synchronization channel.
        /// Selection of min number of Walsh codes depends on the span of the signal.
        /// </summary>
        [ScpiName("CHANnel")]
        CHANNEL
    }

    /// <summary>
    /// The type of DPCH (Dedicated Physical Control Channel) configuration in use
    /// </summary>
    public enum UplinkDpchConfigType
    {
        /// <summary>
        /// Type 1 DPCH Configuration (no E-DPCH Signal)
        /// </summary>
        [GuiName("1 (no E-DPCH)")]
        [ScpiName("C1")]
        UL_DPCH_CONF1,

        /// <summary>
        /// Type 2 DPCH Configuration with DTX (w/ DPDCH)
        /// </summary>
        [GuiName("2 (w/ DPDCH)")]
        [ScpiName("C2WDpdch")]
        UL_DPCH_CONF2_W_DPDCH,

        /// <summary>
        /// Type 2 DPCH Configuration without DTX (w/o DPDCH)
        /// </summary>
        [GuiName("2 (w/o DPDCH)")]
        [ScpiName("C2WODpdch")]
        UL_DPCH_CONF2_WO_DPDCH,

        /// <summary>
        /// Type 3 DPCH Configuration (no DPDCH)
        /// </summary>
        [GuiName("3 (no DPDCH)")]
        [ScpiName("C3")]
        UL_DPCH_CONF3,
    }

    /// <summary>
    /// This is a crude emulation of the window which is active in CurrentView
    /// gui measurement result display, which provides the following windows:
    /// Data, Result, Error Vector, and IQ Symbol Plot. By default the Data
    /// window is selected and the multi-window display shows all windows in one
    /// display. In this implementation the selection will be kept so we are able
    /// to access them at any time. In the future for a better emulation we may
    /// incorporate the active display test function by retrieving it from the
    /// instrument application itself.
    /// By default the multiview window is active. The Load/Store Window can
    /// manipulate he current selection.
    ///
    /// VIEW <windowSelect> - determines which windows are shown and the arrangement
    /// of the windows.
    /// o PGRaph | 1 - Displays data/parameter table and the CdpDwell - All code
    ///   domain power measured for the multiple dwells.
    /// o CDE | 2 - Displays the Code Domain Errors for each of the reference and
    ///   measurement dwells.
    /// o SEVM | 3 - IQ error vector magnitude versus symbol number.
    /// o QUAD | 4 - IQ symbol constellation diagram.
    /// o DBITs | 5 - Image of current vertical I and Q user's ramping control
    ///   carrier bits.
    /// o LDEMod | 6 - For alternate bit configurations, the alternating dwells are
    ///   drawn in an I-Q plot in units of degrees.
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// The first view is 1, so 0 names no view, and an unset field of this type holds no valid
        /// member.
        /// </summary>
        [ScpiName("PGRaph")]
        CdpAndMetricsView = 1,

        /// <summary>
        /// The following views count up from 1, which gives CDE 2, SEVM 3, QUAD 4, DBITs 5 and
        /// LDEMod 6; these match the numbers listed above.
        /// </summary>
        [ScpiName("CDE")]
        CdpAndCdeView,

        /// <summary>
        /// Inserting a member above this point would shift every later view number away from the
        /// listed numbers.
        /// </summary>
        [ScpiName("SEVM")]
        IqErrorView,

        /// <summary>
        /// The QUAD view keeps the value 4 only while the members stay in this order.
        /// </summary>
        [ScpiName("QUAD")]
        IqSymbolPolarView,

        /// <summary>
        /// The DBITs view is 5.
        /// </summary>
        [ScpiName("DBITs")]
        DemodBitsView,

        /// <summary>
        /// The LDEMod view is 6, which is the highest value in this enum.
        /// </summary>
        [ScpiName("LDEMod")]
        DemodBitsLongCaptureView,
    }
}
