namespace BriroDor.Measurements.Waveform
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using System;

    /// <summary>
    /// Marker Owner Graphs
    /// </summary>
    public enum MarkerOwnerGraph
    {
        /// <summary>
        /// RF Envelope Graph
        /// </summary>
        RfEnvelopeGraph = 0,
        /// <summary>
        /// IQ Waveform Graph
        /// </summary>
        IQWaveformGraph = 1
    }

    
    /// <summary>
    /// Traces available for markers
    /// </summary>
    public enum MarkerTraceType
    {
        /// <summary>
        /// RF Envelope 
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        [BriroDor.Types.EnumGuiName("MarkerTraceRfEnvelope")]
        RfEnvelope = 0,
        /// <summary>
        /// IQ
        /// </summary>
        [ScpiName("IQ")]
        [GuiName("IQ")]
        [BriroDor.Types.EnumGuiName("MarkerTraceIQ")]
        IQ = 1,
        /// <summary>
        /// Real (I)
        /// </summary>
        [ScpiName("I")]
        [GuiName("Real (I)")]
        [BriroDor.Types.EnumGuiName("MarkerTraceRealI")]
        I = 2,
        /// <summary>
        /// Imaginary (Q);
        /// </summary>
        [ScpiName("Q")]
        [GuiName("Imaginary (Q)")]
        [BriroDor.Types.EnumGuiName("MarkerTraceImaginaryQ")]
        Q = 3
    }

    /// <summary>
    /// Active window type select
    /// </summary>
    public enum RfEnvActiveWindowEnum
    {
        /// <summary>
        /// RF Envelope Window
        /// </summary>
        RfEnvelope = 1,
        /// <summary>
        /// Results Text Window
        /// </summary>
        TextResults
    }

    /// <summary>
    /// ViewType
    /// </summary>
    public enum ViewType
    {
        /// <summary>RF Envelope View</summary>
        [ScpiName("RFENvelope")]
        [GuiName("Rfenvelope")]
        RFENVELOPE,
        /// <summary>IQ View</summary>
        [ScpiName("IQ")]
        [GuiName("Iq")]
        IQ
    }

    /// <summary>
    /// X Reference positions
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// Reference Left
        /// </summary>
        [ScpiName("LEFT")]
        [GuiName("Left")]
        [EnumGuiName("PositionLeft")]
        Left,
        /// <summary>
        /// Reference Center
        /// </summary>
        [ScpiName("CENTer")]
        [GuiName("Center")]
        [EnumGuiName("PositionCtr", "PositionCenter")]
        Center,
        /// <summary>
        /// Reference right
        /// </summary>
        [ScpiName("RIGHt")]
        [GuiName("Right")]
        [EnumGuiName("PositionRight")]
        Right,
    }

    /// <summary>
    /// Y Reference positions
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>
        /// Reference Top
        /// </summary>
        [ScpiName("TOP")]
        [GuiName("Top")]
        [EnumGuiName("PositionTop")]
        Top,
        /// <summary>
        /// Reference Center
        /// </summary>
        [ScpiName("CENTer")]
        [GuiName("Center")]
        [EnumGuiName("PositionCtr", "PositionCenter")]
        Center,
        /// <summary>
        /// Reference Bottom
        /// </summary>
        [ScpiName("BOTTom")]
        [GuiName("Bottom")]
        [EnumGuiName("PositionBot", "PositionBottom")]
        Bottom
    }

    /// <summary>
    /// Function Type
    /// </summary>
    public enum eBandFunctionType
    {
        /// <summary>
        /// Noise
        /// </summary>
        [ScpiName("NOISe")]
        [GuiName("Noise")]
        [EnumGuiName(UIUsage.COMMON, "MrkrBandFuncNoiseRB", UIUsage.UPPER, "MrkrBandFuncNoiseLabel",
                                     UIUsage.POWER, "MrkrBandFuncNoiseLabel", UIUsage.SOURCE, "MrkrBandFuncNoiseLabel")]
        Noise,
        /// <summary>
        /// Bpower
        /// </summary>
        [ScpiName("BPOWer")]
        [GuiName("Bpower")]
        [EnumGuiName(UIUsage.COMMON, "MrkrBandFuncBPowerRB", UIUsage.UPPER, "MrkrBandFuncBPowerLabel",
                                     UIUsage.POWER, "MrkrBandFuncIPowerLabel", UIUsage.SOURCE, "MrkrBandFuncIPowerLabel")]
        Bpower,
        /// <summary>
        /// Bdensity
        /// </summary>
        [ScpiName("BDENsity")]
        [GuiName("Bdensity")]
        [EnumGuiName(UIUsage.COMMON, "MrkrBandFuncBDensityRB", UIUsage.UPPER, "MrkrBandFuncBDensityLabel", 
                                     UIUsage.POWER, "MrkrBandFuncIDensityLabel", UIUsage.SOURCE, "MrkrBandFuncIDensityLabel")]
        Bdensity,
        /// <summary>
        /// Off
        /// </summary>
        [ScpiName("OFF")]
        [GuiName("Off")]
        [EnumGuiName(UIUsage.COMMON, "CommonOff", UIUsage.UPPER, "MrkrBandFuncOffLabel",
                                     UIUsage.POWER, "CommonOff", UIUsage.SOURCE, "CommonOff")]
        Off
    }
    
    /// <summary>
    /// Marker Mode.
    /// </summary>
    public enum eMarkerMode
    {
        /// <summary>
        /// Normal
        /// </summary>
        [ScpiName("POSition")]
        [GuiName("Position")]
        [EnumGuiName("CommonNormal")]
        Normal = 0,
        /// <summary>
        /// Delta
        /// </summary>
        [ScpiName("DELTa")]
        [GuiName("Delta")]
        [EnumGuiName((UIUsage)1008, "MarkerDelta", UIUsage.POWER | UIUsage.SOURCE, "MarkerDeltaWithSymbol")]
        Delta,
        /// <summary>
        /// Fixed
        /// </summary>
        [ScpiName("FIXed")]
        [GuiName("Fixed")]
        [EnumGuiName("MarkerFixed")]
        Fixed,
        /// <summary>
        /// Off
        /// </summary>
        [ScpiName("OFF")]
        [GuiName("Off")]
        [EnumGuiName("CommonOff")]
        Off
    }

}
