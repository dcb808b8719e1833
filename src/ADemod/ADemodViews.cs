using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Views of the analog demodulation measurement
    /// </summary>
    public enum ADemodViews
    {
        /// <summary>
        /// Members are numbered implicitly from Quad at 0, so inserting one shifts every later
        /// value.
        /// </summary>
        [ScpiName("QUAD")]
        Quad = 0,
        [ScpiName("RFSPectrum")]
        RfSpectrum,
        [ScpiName("DEMod")]
        Demod,
        [ScpiName("AFSPectrum")]
        AfSpectrum,
        [ScpiName("ARTime")]
        AttackTime
    }

    /// <summary>
    /// Views of the stereo analog demodulation measurement
    /// </summary>
    public enum ADemodViews_Stereo
    {
        /// <summary>
        /// MPX at 0 is the default, and NumericResults is 6.
        /// </summary>
        [ScpiName("MPX")]
        MPX = 0,
        [ScpiName("MONO")]
        Mono,
        [ScpiName("STEReo")]
        Stereo,
        [ScpiName("LEFT")]
        Left,
        [ScpiName("RIGHt")]
        Right,
        [ScpiName("RDS")]
        RDS_RBDS,
        [ScpiName("NRESults")]
        NumericResults,
        RF,
    }
}
