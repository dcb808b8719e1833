using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Spectrum starts at 1, so 0 names no window.
    /// </summary>
    public enum ActiveWindowEnum
    {
        [ScpiName("SPECtrum")]
        [GuiName("Spectrum")]
        Spectrum = 1,

        /// <summary>
        /// IQWaveform takes 2 from its position and sends the command name IQ.
        /// </summary>
        [ScpiName("IQ")]
        [GuiName("IQ")]
        IQWaveform
    }
 
    /// <summary>
    /// Indicates which graph the marker/peak search is owned by.
    /// The owner info is used to update graph config.
    /// If a marker is owned by a window, that window gets setting from the marker.
    /// If two graphs have the same marker id (eg, marker 1, then they share the same marker).
    /// </summary>
    public enum MarkerOwnerGraph
    {
        /// <summary>
        /// The owner id decides which graph takes its settings from a marker.
        /// </summary>
        SpectrumGraph,
        /// <summary>
        /// Graphs that share a marker id also share the marker itself.
        /// </summary>
        IQWaveformGraph
    }

    /// <summary>For internal module use only. End users should use ActiveTrace.</summary>
    public enum MarkerTraceType
    {
        /// <summary>
        /// These members run from 0 to 4 in this order.
        /// </summary>
        [ScpiName("SPECtrum")]
        [GuiName("Spectrum")]
        Spectrum,

        /// <summary>
        /// The SpectrumAvg member maps to the command name ASPectrum.
        /// </summary>
        [ScpiName("ASPectrum")]
        [GuiName("Spectrum Avg")]
        SpectrumAvg,

        /// <summary>
        /// The command name is only the letter I.
        /// </summary>
        [ScpiName("I")]
        [GuiName("Real (I)")]
        I,

        /// <summary>
        /// The command name is only the letter Q.
        /// </summary>
        [ScpiName("Q")]
        [GuiName("Imaginary (Q)")]
        Q,

        /// <summary>
        /// IQ has a command name but no screen label attribute.
        /// </summary>
        [ScpiName("IQ")]
        IQ
    };

    public enum PeakCriteriaType
    {
        /// <summary>
        /// The two strings given here are resource keys; the main one is MaxPeak.
        /// </summary>
        [EnumGuiName("MaxPeak", "HighestPeak")]
        [ScpiName("MAXimum")]
        [GuiName("Highest Peak")]
        MaxPeak,

        /// <summary>
        /// Each usage gets its own key here, one for the main control and one for the main menu.
        /// </summary>
        [EnumGuiName(UIUsage.UiMainControl, "UseExcThresh", UIUsage.UiMainMenu, "ExcursionThr")]
        [ScpiName("PARameter")]
        [GuiName("Same as Next Pk")]
        UseExcThresh,
    }

    /// <summary>
    /// This is an internal enum. It isn't needed outside of this project.
    /// </summary>
    public enum PeakSearchType
    {
        /// <summary>
        /// Search nothing
        /// </summary>
        NoType,

        /// <summary>
        /// the minimum search
        /// </summary>
        Min,

        /// <summary>
        /// the maximum search
        /// </summary>
        Max,

        /// <summary>
        /// the maximum with threshold search
        /// </summary>
        MaxWithThr,

        /// <summary>
        /// the maximum peak search
        /// </summary>
        MaxPeak,

        /// <summary>
        /// the next higher peak search
        /// </summary>
        NextHigh,

        /// <summary>
        /// the next lower peak search
        /// </summary>
        NextLow,

        /// <summary>
        /// the next peak to right of the current peak
        /// </summary>
        NextRight,

        /// <summary>
        /// the next peak to left of the current peak
        /// </summary>
        NextLeft,

        /// <summary>
        /// the next right peak lower than the current peak
        /// </summary>
        NextRightLower,

        /// <summary>
        /// the next left peak lower than the current peak
        /// </summary>
        NextLeftLower,

        /// <summary>
        /// the max peak to min peak
        /// </summary>
        PkPk,

        /// <summary>
        /// the minimum to the next minimum
        /// </summary>
        MinNextMin,

        /// <summary>
        /// the minimum to the next left
        /// </summary>
        MinNextLeft,

        /// <summary>
        /// the minimum to the next right
        /// </summary>
        MinNextRight,

        /// <summary>
        /// the maximum search of all peaks
        /// </summary>
        MaxAll,

        /// <summary>
        /// the maximum with threshold, search of all peaks
        /// </summary>
        MaxWithThrAll,

        /// <summary>
        /// the maximum peak search of all peaks
        /// </summary>
        MaxPeakAll
    };

    /// <summary>
    /// The screen labels are resource keys, and the values run from 0 to 2.
    /// </summary>
    public enum XRefPositionEnum
    {
        /// <summary>
        /// Left is 0 and is therefore the default.
        /// </summary>
        [EnumGuiName("PositionLeft")]
        Left,

        /// <summary>
        /// Center is 1.
        /// </summary>
        [EnumGuiName("PositionCenter")]
        Center,

        /// <summary>
        /// Right is 2.
        /// </summary>
        [EnumGuiName("PositionRight")]
        Right
    }

    /// <summary>
    /// These members take the values 0 to 2 and carry no remote command names.
    /// </summary>
    public enum YRefPositionEnum
    {
        /// <summary>
        /// Top is 0.
        /// </summary>
        Top,

        /// <summary>
        /// Center is 1, which differs from the WLAN value of 5.
        /// </summary>
        Center,

        /// <summary>
        /// Bottom is 2.
        /// </summary>
        Bottom
    }

    /// <summary>The type of operation the displayed marker in band power.</summary>
    public enum eBandFunctionType
    {
        /// <summary>
        /// Each usage maps to a resource key; for this member the main control and the main menu
        /// use the Label key.
        /// </summary>
        [EnumGuiName(UIUsage.UiInternal1, "MrkrBandFuncNoiseRB", UIUsage.UiInternal2, "MrkrBandFuncNoiseLabel", UIUsage.UiMainControl, "MrkrBandFuncNoiseLabel", UIUsage.UiMainMenu, "MrkrBandFuncNoiseLabel")]
        [GuiName("Noise")]
        [ScpiName("NOISe")]
        Noise,

        /// <summary>
        /// Here the main control and the main menu use the RB key, unlike Noise above.
        /// </summary>
        [EnumGuiName(UIUsage.UiInternal1, "MrkrBandFuncBPowerRB", UIUsage.UiInternal2, "MrkrBandFuncBPowerLabel", UIUsage.UiMainControl, "MrkrBandFuncBPowerRB", UIUsage.UiMainMenu, "MrkrBandFuncBPowerRB")]
        [GuiName("Bpower")]
        [ScpiName("BPOWer")]
        Bpower,

        /// <summary>
        /// The same key split as Bpower applies here.
        /// </summary>
        [EnumGuiName(UIUsage.UiInternal1, "MrkrBandFuncBDensityRB", UIUsage.UiInternal2, "MrkrBandFuncBDensityLabel", UIUsage.UiMainControl, "MrkrBandFuncBDensityRB", UIUsage.UiMainMenu, "MrkrBandFuncBDensityRB")]
        [GuiName("Bdensity")]
        [ScpiName("BDENsity")]
        Bdensity,

        /// <summary>
        /// Off is the last member with the value 3, so an unset field defaults to Noise rather than
        /// Off.
        /// </summary>
        [EnumGuiName(UIUsage.UiInternal1, "CommonOff", UIUsage.UiInternal2, "MrkrBandFuncOffLabel", UIUsage.UiMainControl, "CommonOff", UIUsage.UiMainMenu, "CommonOff")]
        [GuiName("Off")]
        [ScpiName("OFF")]
        Off
    }

    /// <summary>
    /// Normal is 0 and is therefore the default; its screen label is Position.
    /// </summary>
    public enum eMarkerMode
    {
        /// <summary>
        /// The command name is POSition, not NORMal.
        /// </summary>
        [EnumGuiName("CommonNormal")]
        [GuiName("Position")]
        [ScpiName("POSition")]
        Normal,

        /// <summary>
        /// The flags are combined with a bitwise OR, so several usages share a single key.
        /// </summary>
        [EnumGuiName(UIUsage.POSARS | UIUsage.PS | UIUsage.UiInternal1, "MarkerDelta", UIUsage.UiMainControl | UIUsage.UiMainMenu, "MarkerDeltaWithSymbol")]
        [GuiName("Delta")]
        [ScpiName("DELTa")]
        Delta,

        /// <summary>
        /// Fixed has the value 2.
        /// </summary>
        [EnumGuiName("MarkerFixed")]
        [GuiName("Fixed")]
        [ScpiName("FIXed")]
        Fixed,

        /// <summary>
        /// Off is 3 and is not the default.
        /// </summary>
        [EnumGuiName("CommonOff")]
        [GuiName("Off")]
        [ScpiName("OFF")]
        Off,
    }
} // End of namespace.
