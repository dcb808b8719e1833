namespace BriroDor.Measurements.WlanPvT
{
    using System;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Averaging type for power versus time. Each member has an alias that is also accepted over
    /// SCPI, so "LPOWer" selects Log and "POWer" selects Rms. Both spellings must keep mapping to
    /// the same member. Log is 0, so it is the default value.
    /// </summary>
    public enum AverageTypePvT
    {
        /// Average Type: Logarithmic
        [ScpiName("LOG"), ScpiNameAlias("LPOWer"), EnumGuiName(UIUsage.ComboBox,"AvgTypeLogPwrShortLabel")]        
        Log = 0,
        /// Average Type: RMS
        [ScpiName("RMS"), ScpiNameAlias("POWer"), EnumGuiName(UIUsage.ComboBox,"AvgTypeRmsPwrShortLabel")]        
        Rms = 1,
    }

    /// <summary>
    /// Indicates the fail condition
    /// </summary>
    public enum Fail
    {
        /// <summary>
        /// Fails when the trace goes over the upper mask. The members start at 1, so a
        /// default-initialized value of 0 is not a defined member.
        /// </summary>
        [ScpiName("UP"), EnumGuiName(UIUsage.MarkerNumericFormat,"Up")]
        UP = 1,
        /// <summary>
        /// Fails when the trace goes under the lower mask.
        /// </summary>
        [ScpiName("DOWN"), EnumGuiName(UIUsage.MarkerNumericFormat,"Down")]
        DOWN,
        /// <summary>
        /// Fails on either mask.
        /// </summary>
        [ScpiName("BOTH"), EnumGuiName(UIUsage.MarkerNumericFormat,"CommonBoth")]
        BOTH,
    }
    
    /// <summary>
    /// Marker Trace Type
    /// </summary>
    public enum MarkerTraceType
    {
        /// <summary>
        /// RF Envelope is 0 and is the default trace. The five members take consecutive values from
        /// 0 to 4, in the order they are listed.
        /// </summary>
        [ScpiName("RFENvelope"), GuiName("RF Envelope"), EnumGuiName(UIUsage.MarkerNumericFormat,"RfEnvelope")]
        Rfenvelope = 0,
        [ScpiName("MAXHold"), GuiName("Max Hold"), EnumGuiName(UIUsage.MarkerNumericFormat,"TraceMaxHold")]
        Maxhold,
        [ScpiName("MINHold"), GuiName("Min Hold"), EnumGuiName(UIUsage.MarkerNumericFormat,"TraceMinHold")]
        Minhold,
        [ScpiName("UMASk"), GuiName("Upper Mask"), EnumGuiName(UIUsage.MarkerNumericFormat,"UpperLimitMask")]
        UpperLimitMask,
        [ScpiName("LMASk"), GuiName("Lower Mask"), EnumGuiName(UIUsage.MarkerNumericFormat,"LowerLimitMask")]
        LowerLimitMask,
    }

    /// <summary>
    /// Chooses between a user-defined mask and the standard's mask. The identifier UserDefine
    /// corresponds to the SCPI name "CUSTom". It is 0, so a user-defined mask is the default value.
    /// </summary>
    public enum MaskSelection
    {
        [ScpiName("CUSTom")]
        UserDefine = 0,
        [ScpiName("STANdard")]
        Standard,
    }
    
    /// <summary>
    /// Defines what graphed data is displayed.
    /// </summary>
    public enum ViewSelect
    {
        /// Displays burst waveform and Preamble, TimingROEVM, EVM, DevOutSpec, and Power
        [ScpiName("ALL")]
        Burst = 1,
        /// Displays a zoomed capture of burst waveform and rising and falling ramps.
        [ScpiName("BOTH")]
        RiseAndFall,
    }

    /// <summary>
    /// X position of the graph reference. Unlike the EVM variant, these values are consecutive, 0
    /// to 2, so numbers cannot be exchanged between the two XRefPosition types.
    /// </summary>
    public enum XRefPosition
    {
        /// Left Justify Graph 
        [EnumGuiName(UIUsage.ListBox,"PositionLeft")]
        Left = 0,
        /// Center Graph
        [EnumGuiName(UIUsage.ListBox,"PositionCenter")]
        Center,
        /// Right Justify Graph 
        [EnumGuiName(UIUsage.ListBox,"PositionRight")]
        Right,
    }
    
    /// <summary>
    /// Y position of the graph reference. The values are consecutive, 0 to 2, unlike the 0/5/10
    /// scale used by the EVM variant.
    /// </summary>
    public enum YRefPosition
    {
        /// Top justify Graph 
        [EnumGuiName(UIUsage.ListBox,"PositionTop")]
        Top = 0,
        /// Center Graph
        [EnumGuiName(UIUsage.ListBox,"PositionCenter")]
        Center,
        /// Bottom Justify Graph
        [EnumGuiName(UIUsage.ListBox,"PositionBottom")]
        Bottom,
    }
    
}
