namespace BriroDor.Measurements.WlanIbspMeasurement
{
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// The result of the comparison between a measurement result and a limit line value.
    public enum LimitTestResult
    {
        /// NoTest means limit testing is off.
        NoTest = -1,
        /// Pass means limit was tested and passed
        Pass,
        /// Fail means limit was tested and failed
        Fail,
    }

    ///<summary>
    /// The available functions for the Marker.
    ///</summary>
    public enum MarkerFunctionType
    {
        /// Specifies Noise Marker Display
        [ScpiName("NOISe")]
        Noise = 1,
        /// Specifies Band Power Marker Display
        [ScpiName("BPOWer")]
        BandPower,
        /// Specifies Band Density Marker Display
        [ScpiName("BDENsity")]
        BandDensity,
        /// Specifies No Marker Display
        [ScpiName("OFF")]
        Off,
    }

    /// <summary>
    /// Selects which ACP data set the marker reads from. No member sets a value, so RfEnvelope is 0
    /// and RfSpectrum is 1. This differs from ViewSelect in this namespace, which starts at 1, so
    /// the two must not be cast into each other by number.
    /// </summary>
    public enum MarkerTrace
    {
        /// Use the ACP RF Envelope data for the Marker.
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope,

        /// Use the ACP RF Spectrum data for the Marker.
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum,
    }

    /// The trace temp divisions available for the measurement result list and marker trace selection.
    public enum MarkerTraceEnum
    {
        /// Trace1
        [ScpiName("Temp1")]
        Trace1 = 1,
        /// Trace2
        [ScpiName("Temp2")]
        Trace2,
        /// Trace3
        [ScpiName("Temp3")]
        Trace3,
    }

    ///Specifies the type of mask positioning
    public enum MaskPositionType
    {
        ///Auto
        Auto,
        ///Left
        Left,
        ///Center
        Center,
        ///Right
        Right,
    }

    /// The types of measurement methods available to ACP.
    public enum MeasureMethod
    {
        /// Specifies the FFT measurement method.
        [ScpiName("FFT")]
        [GuiName("FFT")]
        FFT = 0,
        /// Specifies the IQ Acquisition measurement method.
        [ScpiName("FIQ")]
        [GuiName("IQ Acquisition")]
        IQ = 1,
        /// Specifies the Sweep measurement method.
        [ScpiName("SWEep")]
        [GuiName("Sweep")]
        Sweep = 2,
        Power = 3,
    }

    /// <summary>
    /// Selects the RBW filter shape. The member names keep the SCPI mixed-case spelling, so
    /// GAUSsian and FLATtop are the identifiers, not typing errors. Gaussian is 0, so a
    /// default-initialized value of this type means Gaussian.
    /// </summary>
    public enum RbwFilterType
    {
        /// Gaussian RBW filter shape.
        [ScpiName("GAUSsian")]
        [GuiName("Gaussian")]
        GAUSsian = 0,
        /// Flattop RBW filter shape.
        [ScpiName("FLATtop")]
        [GuiName("Flattop")]
        FLATtop = 1,
    }

    ///The select state for the View menu
    public enum ViewSelect
    {
        ///Specifies the RF Envelope view
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RfEnvelope = 1,
        ///Specifies the RF Spectrum view
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum,
    }

    ///Defines the X position of the haircross in the graph.
    public enum XRefPosition
    {
        ///Left
        Left = 0,
        ///Center
        Center,
        ///Right
        Right,
    }

}
