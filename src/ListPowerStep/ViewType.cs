using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>Specify list power view</summary>
    public enum ViewType
    {
        ////<summary>Specify summary view</summary>
        [ScpiName("MLISt")]
        [GuiName("Summary")]
        SUMMARY = 0,
        ////<summary>Specify result view</summary>
        [ScpiName("RESult")]
        [GuiName("Result")]
        RESULT = 2,
        ////<summary>Specify parameter view</summary>
        [ScpiName("PARameter")]
        [GuiName("Parameter")]
        Parameter = 1,
        ////<summary>Specify RF envelope view</summary>
        [ScpiName("RFENvelope")]
        [GuiName("RFEnvelope")]
        RFENVELOPE = 3
    }
}
