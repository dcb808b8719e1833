/*
 * Declares two small option enums for the digital CATV EVM measurement, each value tagged with its
 * SCPI keyword and GUI label.
 */
namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public enum enumPayload
    {
        [Keysight.Ccl.Api.UI.ScpiName("NULL"), Keysight.Ccl.Api.UI.GuiName("Null")]
        NULL,

        [Keysight.Ccl.Api.UI.ScpiName("DATA"), Keysight.Ccl.Api.UI.GuiName("Data")]
        DATA
    };

    public enum enumSpectrum
    {
        /// <summary>
        /// Per the SCPI convention, the upper-case letters of a keyword such as NORMal are its
        /// short form.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("NORMal"), Keysight.Ccl.Api.UI.GuiName("Normal")]
        Normal,

        [Keysight.Ccl.Api.UI.ScpiName("INVert"), Keysight.Ccl.Api.UI.GuiName("Invert")]
        Invert
    }

};
/* end namespace*/
