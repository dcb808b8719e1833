using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Available units for AM demodulation
    /// </summary>
    public enum AfSpectrumUnitAM
    {
        /// <summary>
        /// Percent
        /// </summary>
        [ScpiName("PERCent")]
        [EnumGuiName("%")]
        Percent,

        /// <summary>
        /// Decibels-amplitude
        /// </summary>
        [ScpiName("DBAM")]
        [EnumGuiName("dBam")]
        DbAm,

        /// <summary>
        /// Decibels-carrier per hertz
        /// </summary>
        [ScpiName("DBC_HZ")]
        [EnumGuiName("dBc/Hz")]
        DbcPerHz,
    }

    /// <summary>
    /// Available units for FM demodulation
    /// </summary>
    public enum AfSpectrumUnitFM
    {
        /// <summary>
        /// Hertz
        /// </summary>
        [ScpiName("HZ")]
        [EnumGuiName("Hz")]
        Hertz,

        /// <summary>
        /// Decibels-hertz ("dBHz")
        /// </summary>
        [ScpiName("DBHZ")]
        [EnumGuiName("dBHz")]
        DbHz,
    }

    /// <summary>
    /// Available units for PM demodulation
    /// </summary>
    public enum AfSpectrumUnitPM
    {
        /// <summary>
        /// Radians
        /// </summary>
        [ScpiName("RADian")]
        [EnumGuiName("rad")]
        Radian,

        /// <summary>
        /// Degrees
        /// </summary>
        [ScpiName("DEGRee")]
        [EnumGuiName("deg")]
        Degree,

        /// <summary>
        /// Decibels-radians
        /// </summary>
        [ScpiName("DBRadian")]
        [EnumGuiName("dBrad")]
        DbRad,

        /// <summary>
        /// Decibels-degrees
        /// </summary>
        [ScpiName("DBDegree")]
        [EnumGuiName("dBdeg")]
        DbDeg,
    }
}
