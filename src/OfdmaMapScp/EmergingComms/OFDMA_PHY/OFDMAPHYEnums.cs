using System;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY
{
    #region Enum

    /// <summary>
    /// Modulation type
    /// </summary>
    public enum ModulationType
    {
        QPSK,
        QAM16,
        QAM64
    }

    /// <summary>
    /// Up link zone type
    /// </summary>
    public enum UlZoneType
    {
        PUSC,
        OPUSC,
        AMC
    }

    /// <summary>
    /// Down link zone type
    /// </summary>
    public enum DlZoneType
    {
        PUSC,
        FUSC,
        OFUSC,
        TUSC,
        AMC
    }

    /// <summary>
    /// Base station power boost up to 9dB.
    /// </summary>
    public enum PowerBoostType
    {
        PLUS_9DB,
        PLUS_6DB,
        PLUS_3DB,
        ZERO,
        MINUS_3DB,
        MINUS_6DB,
        MINUS_9DB,
        MINUS_12DB,
    }

    /// <summary>
    /// Implicit values from zero; persisted or compared integers shift if members are inserted
    /// before the end.
    /// </summary>
    public enum ChConfigSet
    {
        DL_Sample,
        DL_Wibro,
    }
    #endregion
}
