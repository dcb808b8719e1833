using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// The filter type of the spectrum displays in the MPX Spectrum view.
    /// </summary>
    public enum BPFilter_Stereo
    {
        /// <summary>
        /// Turns the BPFilter off
        /// </summary>
        [ScpiName("OFF")]
        [GuiName("Off")]
        OFF,

        /// <summary>
        /// Uses a Bandpass Filter of the deviation of 50 Hz to 15 kHz.
        /// </summary>
        [ScpiName("CCITT")]
        [GuiName("CCITT")]
        CCITT,

        /// <summary>
        /// Uses a Bandpass Filter of the deviation of 30 Hz to 22 kHz used in OIML 68.
        /// </summary>
        [ScpiName("AWAudio")]
        [GuiName("A-Weighted Audio")]
        AAUDIO
    }
}
