/*
 * Declares the SEM setting enums, most tagged with a ScpiName token, a GuiName label and, on some,
 * EnumGuiName keys. Members with explicit numbers keep those numbers as their stored values. The
 * comment above the JEITA enum requires its numbers to match the restart state values, so they
 * must not be renumbered.
 */
using BriroDor.Measurements.Sem;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    // values must match SEM SCPI command INIT:RESTArt state values
    public enum enumJEITAStandard
    {
        [GuiName("AutoSense")]
        [ScpiName("ASENse")]
        AutoSense = 0,

        [GuiName("J30dB")]
        [ScpiName("DB30")]
        J30dBMask = 1,

        [GuiName("J40dB")]
        [ScpiName("DB40")]
        J40dBMask = 2,

        [GuiName("J50dB")]
        [ScpiName("DB50")]
        J50dBMask = 3
    }
    
    //Output Power Level description  as per spec
    public enum enumOutputPwrLevelForISDBT
    {
        [GuiName("")]
        [ScpiName("")]
        LowPower,

        [GuiName("")]
        [ScpiName("")]
        MiddlePower,

        [GuiName("")]
        [ScpiName("")]
        HighPower
    }

    public enum LimitTypeForISDBT
    {
        [GuiName("Manual")]
        [ScpiName("MANual")]
        Manual = 0,

        [GuiName("JEITA")]
        [ScpiName("JEITa")]
        JEITA = 1,

        [GuiName("ABNTNonCritical")]
        [ScpiName("ANONcritical")]
        ABNTNonCritical = 2,

        [GuiName("ABNTSubCritical")]
        [ScpiName("ASUBcritical")]
        ABNTSubCritical = 3,

        [GuiName("ABNTCritical")]
        [ScpiName("ACRitical")]
        ABNTCritical = 4,

        [GuiName("ISDBTsb")]
        [ScpiName("TSB")]
        ISDBTsb = 5
    }

    public enum MarkerTraceEnum
    {
        /// <summary>
        /// The only member is 1, so default(MarkerTraceEnum), which is 0, is not a named value.
        /// </summary>
        [ScpiName("Temp1")]
        Trace1 = 1
    }

    /// <summary>
    /// Twelve offsets, A to L, are numbered 0 to 11, so an index outside that range matches no
    /// named member.
    /// </summary>
    public enum OffsetSelectionEnum
    {
        OffsetA = 0,
        OffsetB = 1,
        OffsetC = 2,
        OffsetD = 3,
        OffsetE = 4,
        OffsetF = 5,
        OffsetG = 6,
        OffsetH = 7,
        OffsetI = 8,
        OffsetJ = 9,
        OffsetK = 10,
        OffsetL = 11
    }

    public enum SemAverageType
    {
        [ScpiName("LOG")]
        [GuiName("Log")]
        [EnumGuiName("CommonLogarithmic")]
        Log = 0,

        /// <summary>
        /// Rms is 3, not 1, leaving 1 and 2 unused; code that indexes by this value must allow for
        /// the gap.
        /// </summary>
        [ScpiName("RMS")]
        [GuiName("Rms")]
        [EnumGuiName("AvgTypeRms")]
        Rms = 3
    }

    public enum SemFilterType
    {
        /// <summary>
        /// Each member gives EnumGuiName two keys, the second ending in LF.
        /// </summary>
        [ScpiName("ASENse")]
        [GuiName("Auto Sense")]
        [EnumGuiName("FilterAutoSense", "FilterAutoSenseLF")]
        AutoSense = 0,

        [ScpiName("GAUSsian")]
        [GuiName("Gaussian")]
        [EnumGuiName("FilterTypeGaussian", "FilterTypeGaussianLF")]
        Gaussian = 1,

        [ScpiName("FLATtop")]
        [GuiName("Flattop")]
        [EnumGuiName("FilterTypeFlattop", "FilterTypeFlattopLF")]
        Flattop = 2
    }

    public enum SemSweepType
    {
        [ScpiName("SWEep")]
        [GuiName("Swept")]
        [EnumGuiName("CommonSwept")]
        Swept = 0,

        [ScpiName("FFT")]
        [GuiName("FFT")]
        [EnumGuiName("CommonFFT")]
        Fft = 1
    }

    public enum SemSweepTypeRule
    {
        [ScpiName("SPEed")]
        [GuiName("Speed")]
        [EnumGuiName("SweepSpeedUxa")]
        Speed = 0,

        /// <summary>
        /// DynamicRange gives EnumGuiName separate keys for UIUsage.ShortLabel and
        /// UIUsage.LongLabel, while Speed gives a single key.
        /// </summary>
        [ScpiName("DRANge")]
        [GuiName("DRange")]
        [EnumGuiName(UIUsage.ShortLabel, "SweepDynamicRangeUxaShortLabel", UIUsage.LongLabel, "SweepDynamicRangeUxa")]
        DynamicRange = 1
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid view.
    /// </summary>
    public enum ViewSelectionEnum
    {
        [ScpiName("APFReq")]
        [GuiName("Abs Pwr & Freq")]
        [EnumGuiName("SemViewAbsPwrFreq")]
        AbsPwrFreq = 1,

        [ScpiName("RPFReq")]
        [GuiName("Rel Pwr & Freq")]
        [EnumGuiName("SemViewRelPwrFreq")]
        RelPwrFreq = 2,

        [ScpiName("IPOWer")]
        [GuiName("IntegPwr")]
        [EnumGuiName("SemViewIntegPwr")]
        IntegPwr = 3,

        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        [EnumGuiName("SemViewCarrierInfo")]
        CarrierInformation = 4
    }

    /// <summary>
    /// Numbered 0, 1 and 2 with no attributes, unlike the XRefPosition enums in the RLRhoCdma1xev
    /// and RhoCdma1xev namespaces, which use 0, 5 and 10. Values cannot be passed between them by
    /// number.
    /// </summary>
    public enum XRefPosition
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    /// <summary>
    /// Matches XRefPosition in this namespace value for value, and adds ScpiName, GuiName and
    /// EnumGuiName tags.
    /// </summary>
    public enum XScaleRefPosEnum
    {
        [ScpiName("LEFT")]
        [GuiName("Left")]
        [EnumGuiName("PositionLeft")]
        Left = 0,

        [ScpiName("CENTer")]
        [GuiName("Ctr")]
        [EnumGuiName("PositionCenter")]
        Center = 1,

        [ScpiName("RIGHt")]
        [GuiName("Right")]
        [EnumGuiName("PositionRight")]
        Right = 2
    }
}
