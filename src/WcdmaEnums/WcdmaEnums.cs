using System;
using System.Linq;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.WcdmaEnums
{
    /// <summary>
    /// Synchronization Channel (SCH) Configuration Type
    /// </summary>
    public enum SyncConfigType
    {
        /// <summary>
        /// Members start at 1, so a zero value of this type matches no named choice.
        /// </summary>
        [ScpiName("STD"), GuiName("Standard")]
        STANDARD = 1,
        [ScpiName("HI1"), GuiName("High1")]
        HIGH_SENSE1 = 2,

    }

    /// <summary>
    /// Enumerated type defining search type as Global or Channelized
    /// </summary>
    public enum TimingEstimationType
    {
        [ScpiName("GLOBal")]
        GLOBAL = 0,
        [ScpiName("CHANnel")]
        CHANNEL = 1,
    }

    /// <summary>
    /// Vector and constellation can be shown together or alone; the combined choice holds value 0.
    /// </summary>
    public enum VecConstlnEnum
    {
        /// <summary>
        /// The doubled ampersand is kept in the on-screen text; the resource keys split the label
        /// into short and long forms.
        /// </summary>
        [ScpiName("VC"), GuiName("Vec && Constln")]
        [EnumGuiName(UIUsage.Short, "VecConstlnVectorAndConstellationShort",
                        UIUsage.Long, "VecConstlnVectorAndConstellationLong")]

        VecAndConstln = 0,

        [ScpiName("VECTor"), GuiName("Vector")]
        [EnumGuiName(UIUsage.All, "VecConstlnVector")]

        Vector = 1,

        [ScpiName("CONStln"), GuiName("Constellation")]
        [EnumGuiName(UIUsage.All, "VecConstlnConstellation")]

        Constln = 2
    }

    /// <summary>
    /// Used to enable/disable transient areas at slot edges.
    /// </summary>
    public enum TransientType
    {
        [ScpiName("INCLude"), EnumGuiName("Include")]
        Include = 0,
        [ScpiName("EXCLude"), EnumGuiName("Exclude")]
        Exclude = 1,
    }

    /// <summary>
    /// Used to enable/disable the EVM distribution of the known I/Q offsets from the measurement result. Measurement capability only, no compliance limits or auto-measure.
    /// </summary>
    public enum EvmResultIqOffsetType  
    {
        [ScpiName("STANdard"), EnumGuiName("Standard")]
        Standard = 0,
        [ScpiName("EXCLude"), EnumGuiName("Exclude")]
        Exclude = 1,
    }

    /// <summary>
    /// Used to enable the Wide(+/-12.1 kHz) or Normal (+/- 2.1 kHz) setting for the Freq Error measurement.
    /// </summary>
    public enum FrequencyToleranceRangeType
    {
        /// <summary>
        /// The choices carry only a remote keyword and no screen text.
        /// </summary>
        [ScpiName("WIDE")]
        WIDE = 0,
        [ScpiName("NORMal")]
        NORMAL = 1,
    }

    /// <summary>
    /// Determines how results are to be formatted: Absolute or Relative
    /// </summary>
    public enum MeasResultsType
    {
        [ScpiName("ABSolute")]
        ABSOLUTE = 0,
        [ScpiName("RELative")]
        RELATIVE = 1,
    }

    /// <summary>
    /// These paging choices have no remote keyword or screen text attached.
    /// </summary>
    public enum PagingType
    {
        PrevPage,
        NextPage,
        ScrollUp,
        ScrollDown,
        FirstPage,
        LastPage
    }
     public enum IqPhaseResultType
     {
         IPhase = 1,
         QPhase = -1,
         IQPhase = -999,
     }
    /// <summary>
    /// Enumerated Type to define a modulation format ID mode, Full Auto, Semi Auto, or
    /// User defined
    /// </summary>
    public enum ModFormatIdModeType
    {
        FULL_AUTO = 0,
        SEMI_AUTO = 1,
        /// <summary>
        /// User entry takes 9 rather than 2, so code must compare against the named members and not
        /// assume the values run in order.
        /// </summary>
        USER_ENTRY = 9,    
    }
    /// <summary>
    /// Enumerated type that defines the slot format, and allows for auto-detection of the slot format.
    /// </summary>
    public enum SlotFormatType
    {
        /// <summary>
        /// Auto takes 0 and each format SFn is stored as n + 1; SF3, for example, is 4, so the
        /// value is never the format number itself.
        /// </summary>
        [ScpiName("AUTO")]
        [EnumGuiName("CommonAuto")]
        SLOT_FORMAT_AUTO = 0,
        [ScpiName("SF0"), EnumGuiName("SF0")]
        SLOT_FORMAT0 = 1,
        [ScpiName("SF1"), EnumGuiName("SF1")]
        SLOT_FORMAT1 = 2,
        [ScpiName("SF2"), EnumGuiName("SF2")]
        SLOT_FORMAT2 = 3,
        [ScpiName("SF3"), EnumGuiName("SF3")]
        SLOT_FORMAT3 = 4,
        [ScpiName("SF4"), EnumGuiName("SF4")]
        SLOT_FORMAT4 = 5,
        [ScpiName("SF5"), EnumGuiName("SF5")]
        SLOT_FORMAT5 = 6,
    }

    /// <summary>
    /// Enumerated type defining polarity of the input signal as Inverted or Normal
    /// </summary>
    public enum SpectrumType
    {
        [ScpiName("INVert"), EnumGuiName("Invert")]
        INVERT = 0,
        [ScpiName("NORMal"), EnumGuiName("Normal")]
        NORMAL = 1,
    }

    /// <summary>
    /// Because we have the Left, Center, Right push buttons in the action dropdowns  for the cross reference table, these
    /// values do get used and have system UI language entries.
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// Positions take 0, 5 and 10 rather than 0, 1 and 2, so Center sits halfway between the
        /// two edges.
        /// </summary>
        [ScpiName("LEFT"), EnumGuiName(UIUsage.AllWithPositions, "PositionLeft")]
        Left = 0,
        [ScpiName("CENTer"), EnumGuiName(UIUsage.Short, "PositionCtr", UIUsage.Long, "PositionCenter")]
        Center = 5,
        [ScpiName("RIGHt"), EnumGuiName(UIUsage.AllWithPositions, "PositionRight")]
        Right = 10,
    }

    /// <summary>
    /// Because we have the Top, Center, Bottom, push buttons in the action dropdowns  for the cross reference table, these
    /// values do get used and have system UI language entries.
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>
        /// Center and Bottom use short and long screen text, while Top uses one entry for every
        /// place.
        /// </summary>
        [ScpiName("TOP"), EnumGuiName("PositionTop")]
        Top = 0,
        [ScpiName("CENTer"), EnumGuiName(UIUsage.Short, "PositionCtr", UIUsage.Long, "PositionCenter")]
        Center = 5,
        [ScpiName("BOTTom"), EnumGuiName(UIUsage.Short, "PositionBot", UIUsage.Long, "PositionBottom")]
        Bottom = 10,
    }

    /// <summary>
    /// Enumerated Type to define the measured EVM rule for Y scaling and auto-scaling.  The Y Scaling
    /// Coupling Rule for Measured EVM will impact the minimum and maximum Y scaling values.
    /// </summary>
    public enum YScalingCouplingRuleType
    {
        /// <summary>
        /// This rule sets which Y scale minimum and maximum apply to measured EVM.
        /// </summary>
        MinMax = 0,
        CenterZero = 1,
        BottomZero = 2,
    }
}
