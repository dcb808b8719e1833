using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// CMMB
    /// </summary>
    public enum enumViewSelectCMMB
    {
        /// <summary>RF Spectrum</summary>
        [ScpiName("RFSPectrum")]
        RFSpectrum = 1,

        /// <summary>Shoulder</summary>
        [ScpiName("SHOUlder")]
        ShoulderAtten = 2
    }

    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// DTMB
    /// </summary>
    public enum enumViewSelectDTMB
    {
        /// <summary>RF Spectrum</summary>
        [ScpiName("RFSPectrum")]
        RFSpectrum = 1,

        /// <summary>Shoulder</summary>
        [ScpiName("SHOUlder")]
        ShoulderAtten = 2,

		/// <summary>Spectrum Mask</summary>
        [ScpiName("MASK")]
        SpectrumMask = 3
    }


    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// DVB-T/H
    /// </summary>
    public enum enumViewSelectDVBTH
    {
        /// <summary>RF Spectrum</summary>
        [ScpiName("RFSPectrum")]
        RFSpectrum = 1,

        /// <summary>Shoulder</summary>
        [ScpiName("SHOUlder")]
        ShoulderAtten = 2,

		/// <summary>Spectrum Mask</summary>
        [ScpiName("MASK")]
        SpectrumMask = 3
    }


    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// ISDB-T
    /// </summary>
    public enum enumViewSelectISDBT
    {
        /// <summary>RF Spectrum</summary>
        [ScpiName("RFSPectrum")]
        RFSpectrum = 1,

        /// <summary>Shoulder</summary>
        [ScpiName("SHOUlder")]
        ShoulderAtten = 2
    }
}
