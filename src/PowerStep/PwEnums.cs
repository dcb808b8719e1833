namespace BriroDor.Measurements.PowerStep
{
    using System;

    using BriroDor.Types;
    using CCLApi = Keysight.Ccl.Api.UI;

    #region Power step enums

    ///
    /// <summary>
    /// The capture interval enum for the Power Step measurement.
    /// </summary>
    ///
    public enum CaptureIntervalEnum
    {
        /// <summary> 1 Frame. </summary>
        [EnumGuiName("OneFrame")]
        [CCLApi.GuiName("1 Frame")]
        OneFrame    = 0,
        /// <summary> 2 Frames. </summary>
        [EnumGuiName("TwoFrames")]
        [CCLApi.GuiName("2 Frames")]
        TwoFrames   = 1,
        /// <summary> 4 Frames. </summary>
        [EnumGuiName("FourFrames")]
        [CCLApi.GuiName("4 Frames")]
        FourFrames  = 2,
        /// <summary> 8 Frames. </summary>
        [EnumGuiName("EightFrames")]
        [CCLApi.GuiName("8 Frames")]
        EightFrames = 3
    }

    /// <summary>
    /// Absolute and relative display
    /// </summary>
    public enum AbsRelEnum
    {
        /// <summary>
        /// Display relative to the carrier frequency. It is carrier frequency value taken off 
        /// the displayed data
        /// </summary>
        [EnumGuiName("CommonRelative")]
        Relative,
        /// <summary>
        /// Do not take the carrier frequency value off the displayed data
        /// </summary>
        [EnumGuiName("Absolute")]
        Absolute
    }

    /// <summary>
    /// Marker reference position
    /// </summary>
    public enum EnumXRefPosition
    {
        /// <summary>
        /// Marker reference position, left
        /// </summary>
        [EnumGuiName("PositionLeft")]
        Left,
        /// <summary>
        /// Marker reference position, center
        /// </summary>
        [EnumGuiName("PositionCenter")]
        Center ,
        /// <summary>
        /// Marker reference position, right
        /// </summary>
        [EnumGuiName("PositionRight")]
        Right
    }

    /// <summary>
    /// Marker reference position
    /// </summary>
    public enum EnumYRefPosition
    {
        /// <summary>
        /// Marker reference position, top
        /// </summary>
        [EnumGuiName("PositionTop")]
        Top,
        /// <summary>
        /// Marker reference position, center
        /// </summary>
        [EnumGuiName("PositionCenter")]
        Center,
        /// <summary>
        /// Marker reference position, bottom
        /// </summary>
        [EnumGuiName("PositionBottom")]
        Bottom
    }

    /// <summary>
    /// Step directions
    /// </summary>
    public enum StepDirection
    {
        ///
        /// <summary>
        /// stepping up.
        /// </summary>
        ///
        StepUp = 0,

        ///
        /// <summary>
        /// stepping down.
        /// </summary>
        ///
        StepDown = 1
    }

    /// <summary>
    /// Each member carries the remote-command name used for instrument control; the member names
    /// differ from those command names, so parse commands by the attribute, not by the member name.
    /// </summary>
    public enum EnumMarkerTraceType
    {
        [CCLApi.ScpiName("RFENvelope"), EnumGuiName("RfEnvelope")]
        RFEnvelope,
        [CCLApi.ScpiName("SPOWer"), EnumGuiName("SlotPower")]
        SlotPower,
        [CCLApi.ScpiName("CPHase"), EnumGuiName("ChipPhase")]
        ChipPhase,
        /// <summary>
        /// Average also carries a longer display name for wide menus; the short name is used
        /// otherwise.
        /// </summary>
        [CCLApi.ScpiName("APHase"), EnumGuiName("AvgChipPhase" , Max4LineGuiName = "AverageChipPhase")]
        Average,
        [CCLApi.ScpiName("DPHase"), EnumGuiName("PhaseDiscontinuity")]
        Phase
    }

    /// <summary>
    /// No display or command names are attached, so these members are not offered through the
    /// attribute-driven user interface lists.
    /// </summary>
    public enum EnumViewType
    {
        SlotPower,
        PRACHPower,
        SlotPhase,
        SlotPhasePower
    }
    ///
    /// <summary>
    /// The switch interval enum for power step measurement.
    /// <para>
    /// "Include" - Includes timeslots that contain the step;
    /// "Exclude" - eliminates the timeslots that contain the steps.
    /// </para> 
    /// </summary>
    ///
    public enum TransientType
    {
        /// <summary> Includes timeslots that contain the step. </summary>
        [EnumGuiName("Include")]
        [CCLApi.ScpiName("INCLude")]
        Include = 0,
        /// <summary> Eliminates the timeslots that contain the steps. </summary>
        [EnumGuiName("Exclude")]
        [CCLApi.ScpiName("EXCLude")]
        Exclude = 1
    }
    #endregion

    #region IFGain Enum

    /// <summary>
    /// The if gain type enum for power step measurement.
    /// <para>
    /// "LowGain" - Attenuator in ADC Path low of IF board.
    /// "HighGain" - Attenuator in ADC Path high of IF board.
    /// </para> 
    /// </summary>
    /// 
    internal enum IFGain
    {
        /// <summary> Attenuator in ADC Path low of IF board. </summary>
        LowGain = 0,
        /// <summary> Attenuator in ADC Path high of IF board. </summary>
        HighGain = 1
    }

    /// <summary>
    /// IF Gain available in Front Panel
    /// </summary>
    internal enum IFGainFrontPanel
    {
        /// <summary> Auto selection of attenuator. </summary>
        Auto = 0,

        /// <summary> Manual selection of attenuator. </summary>
        Man = 1
    }
    #endregion
}
