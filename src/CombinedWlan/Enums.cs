using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// This enum mirrors the average type used in WiMAX, with Maximum as 0 and Mean as 1.
    /// </summary>
    public enum AverageType
    {
        [ScpiName("MAXimum")]
        Maximum,

        [ScpiName("MEAN")]
        Mean,
    }

    /// <summary>
    /// Valid Sweep/Gate Source.
    /// </summary>
    public enum ListSweepGateSource
    {
        /// <summary>
        /// Disables gating and starts sweep as soon as SWEEP:FFT:MODE command is execute.
        /// </summary>
        [ScpiName("IMMediate")]
        [GuiName("Free Run")]
        None,

        /// <summary>
        /// Sweep requirements are met when the output of the envelope detect
        /// goes below the GATE:VIDeo:TYPE parameter.
        /// </summary>
        [ScpiName("VIDeo")]
        [GuiName("Video")]
        Video = 2, // The base class enum has value of 1, lets skip 1.

        /// <summary>
        /// A sweep occurs when a low is detected on the EXT TRIGGER 2 INPUT (front input).
        /// </summary>
        [ScpiName("EXTernal2")]
        [GuiName("Ext Front")]
        ExtFront = 3,

        /// <summary>
        /// A sweep occurs when a low is detected on the GEN TO/ANALOG TRI.. (rear input) .
        /// </summary>
        [ScpiName("EXTernal1")]
        [GuiName("Ext Rear")]
        ExtRear = 4,

        /// <summary>
        /// Motherboard auto-source.
        /// </summary>
        [ScpiName("RFBurst")]
        [GuiName("RF Burst")]
        RFBurst = 5,

        /// <summary>
        /// A sweep occurs when the Timer, a programmable frequency timer, goes low.
        /// </summary>
        [ScpiName("FRAMe")]
        [GuiName("Periodic Timer")]
        Period = 6,
        LineTrigger,
    }

    /// <summary>
    /// The Test Range Value Enum for specifying a validation range of a measurement.
    /// </summary>
    public enum TestRangeType
    {
        /// <summary>
        /// The measurement will be executed against all measured values.
        /// </summary>
        [ScpiName("ALL")]
        [GuiName("All")]
        ALL,

        /// <summary>
        /// No limit checking to be applied.
        /// </summary>
        [ScpiName("NONE")]
        [GuiName("None")]
        NONE,

        /// <summary>
        /// The test limits are to be applied to the left of the start boundary mark.
        /// </summary>
        [ScpiName("LEFT")]
        [GuiName("Left Agilned")]
        LEFT,

        /// <summary>
        /// The test limits are to be applied to the right of the end boundary mark.
        /// </summary>
        [ScpiName("RIGHt")]
        [GuiName("Right Aligned")]
        RIGHT
    }

    /// <summary>
    /// This enumeration list is for selecting the different windows to
    /// be displayed in the Main View. In the future, we planned to combine
    /// the RF Envelope and the Result Halt Table into a multiple window
    /// selection.
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// The first view is 1, so an unset field does not match any window.
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RFENVELOPE = 1,  //!< Skip 0.

        /// <summary>
        /// RESULT takes 2 from its position after RFENVELOPE.
        /// </summary>
        [ScpiName("RESult")]
        [GuiName("Result List")]
        RESULT,

        /// <summary>
        /// PARAM is 3 here but 4 in the WiMAX enum of the same name, so numeric values can't be
        /// shared between them.
        /// </summary>
        [ScpiName("PARameter")]
        [GuiName("Param List")]
        PARAM
    }

    /// <summary>
    /// X reference position.
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// These members carry no remote command names and take the values 0 to 2.
        /// </summary>
        Left,

        /// <summary>
        /// Center is 1 here, but in the Y reference enum below it is 5.
        /// </summary>
        Center,

        /// <summary>
        /// Right has the value 2.
        /// </summary>
        Right
    }

    /// <summary>
    /// Y Reference position.
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>
        /// Top.
        /// </summary>
        [ScpiName("TOP")]

        [GuiName("Top")]

        Top = 0,

        /// <summary>
        /// Center.
        /// </summary>
        [GuiName("Ctr")]
        [ScpiName("CENTer")]

        Center = 5,

        /// <summary>
        /// Bottom.
        /// </summary>
        [GuiName("Bot")]
        [ScpiName("BOTTom")]
        Bottom = 10
    }

    /// <summary>
    /// Enum types of thresholds.
    /// </summary>
    public enum eThresholdType
    {
        /// <summary>
        /// Relative is 0 and is therefore the default threshold type.
        /// </summary>
        Relative, Absolute
    }
}
