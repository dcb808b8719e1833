using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
namespace BriroDor.Measurements
{
    /// <summary>
    /// Multiple Component Carrier acquisition mode.
    /// </summary>
    public enum LteAdvAcquisitionMode
    {
        /// <summary>
        /// The member names differ from the GUI and SCPI names, so Synchronous maps to SIMultaneous
        /// and Sequenced maps to SEQuential.
        /// </summary>
        [ScpiName("SIMultaneous")]
        [GuiName("Simultaneous")]
        Synchronous,
        [ScpiName("SEQuential")]
        [GuiName("Sequential")]
        Sequenced,
        // One acquisition over the aggregated bandwidth, i.e. Synchronous.
        [ScpiName("SIMultaneous")]
        [GuiName("Simultaneous")]
        Global = Synchronous,
        // The aggregated bandwidth is acquired exactly, in one acquisition, i.e. Synchronous.
        [ScpiName("SIMultaneous")]
        [GuiName("Simultaneous")]
        ExactBW = Synchronous,
    }

    /// <summary>
    /// Carrier Allocation Type.
    /// </summary>
    public enum LteAdvCarrierAllocType
    {
        [ScpiName("CONTiguous")]
        [GuiName("Contiguous")]
        Contiguous,
        [ScpiName("NCONtiguous")]
        [GuiName("Non-Contiguous")]
        NonContiguous,
        // Contiguous allocation within one band, under the names the callers use.
        [ScpiName("CONTiguous")]
        [GuiName("Contiguous")]
        ContigInBand = Contiguous,
        [ScpiName("CONTiguous")]
        [GuiName("Contiguous")]
        Intraband_Contiguous = Contiguous
    }

    /// <summary>
    /// Numbered LTE component carriers from CC0 to CC4.
    /// </summary>
    public enum LteAdvComponentCarrier
    {
        [ScpiName("CC0")]
        [GuiName("CC0")]
        CC0,
        [ScpiName("CC1")]
        [GuiName("CC1")]
        CC1,
        [ScpiName("CC2")]
        [GuiName("CC2")]
        CC2,
        [ScpiName("CC3")]
        [GuiName("CC3")]
        CC3,
        [ScpiName("CC4")]
        [GuiName("CC4")]
        CC4,
        // One past the last carrier: the number of carriers.
        CCLast,
        // The primary component carrier is CC0.
        [ScpiName("CC0")]
        [GuiName("CC0")]
        PCC = CC0,
    }

    /// <summary>
    /// Bit mask of active carriers. Bit n corresponds to CCn, so CC0 | CC2 equals 5. CrossCC uses
    /// bit 5, above all the carrier bits.
    /// </summary>
    [Flags]
    public enum LteAdvActiveCarrier
    {
        CC0 = (1 << 0),
        CC1 = (1 << 1),
        CC2 = (1 << 2),
        CC3 = (1 << 3),
        CC4 = (1 << 4),
        CrossCC = (1 << 5)
    }

    /// <summary>
    /// Says whether a carrier frequency is given as an offset or as an absolute value.
    /// </summary>
    public enum LteAdvCarrierFreqType
    {
        [ScpiName("OFFSet")]
        Offset,
        [ScpiName("ABSolute")]
        Absolute
    }

    /// <summary>
    /// The dependency-info names are kept as constants so that registration and lookup use the same
    /// string.
    /// </summary>
    public static class LteAdvDepInfoNameStrings
    {
        public const string ChpIntegBwDepInfo = "ChpIntegBwDepInfo";
        public const string SemIntegBwDepInfo = "SemIntegBwDepInfo";
        public const string AcpMeasurementNoiseBwDepInfo = "AcpMeasurementNoiseBwDepInfo";
        public const string ModeOfOperationsDepInfo = "ModeOfOperationsDepInfo";
    }
}
