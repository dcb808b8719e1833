using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedFixWimax
{
    /// <summary>
    /// The different Average Type enums are MAXimum and MEAN:
    ///
    /// MAXimum is the largest (peak) of the instantaneous readings
    /// for a single sweep during an average.
    ///
    /// MEAN is the mean of the power readings for each average.
    /// </summary>
    public enum AverageType
    {
        /// <summary>
        /// Select the peak of the instantaneous readings
        /// </summary>
        [ScpiName("MAXimum")]
        Maximum,

        /// <summary>
        /// Select the mean of the power readings
        /// </summary>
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
        Video = 2,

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
        /// The first view is 1, so 0 is not a valid view.
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RFENVELOPE = 1,

        /// <summary>
        /// POWERRESULT takes 2 from its position after RFENVELOPE.
        /// </summary>
        [ScpiName("RESult")]
        [GuiName("Result List")]
        POWERRESULT,

        /// <summary>
        /// PARAM is pinned to 4, which leaves the value 3 unused between the result list and the
        /// parameter list.
        /// </summary>
        [ScpiName("PARameter")]
        [GuiName("Param List")]
        PARAM = 4
    }

    /// <summary>
    /// These members have no remote command names or screen labels, so they take their values 0 to
    /// 2 by position only.
    /// </summary>
    public enum XRefPosition
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Top is 0 by position; the same-named enum in the WLAN namespace uses 0, 5 and 10 instead, so
    /// values can't be converted directly between the two.
    /// </summary>
    public enum YRefPosition
    {
        Top,
        Center,
        Bottom
    }
}
