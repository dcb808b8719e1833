/*
 * Defines the value sets for the T2 EVM measurement's settings: transmit input, profile, payload,
 * preamble format, spectrum sense, and the per-PLP type, modulation, pilot pattern, code rate and
 * payload type. Six of the ten enums give each member a ScpiName keyword and a GuiName label from
 * Keysight.Ccl.Api.UI. enumTxInput, enumPreambleFormat, enumPilotPattern and enumPLPCR carry no
 * attributes and are known only by name and number.
 */
namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// With no explicit values, TS is 0, GS is 1 and TS_GS is 2. TS_GS is a member of its own, not
    /// a bit combination: TS | GS gives 1, which is GS.
    /// </summary>
    public enum enumTxInput
    {
        TS,
        GS,
        TS_GS
    }
    public enum enumProfile
    {
        /// <summary>
        /// Lite is 0 and Base is 1 from declaration order. LITE and BASE are all capitals, so their
        /// SCPI short and long forms are the same.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("LITE")]
        [Keysight.Ccl.Api.UI.GuiName("Lite")]
        Lite,
        [Keysight.Ccl.Api.UI.ScpiName("BASE")]
        [Keysight.Ccl.Api.UI.GuiName("Base")]
        Base
    }
    public enum enumPayload
    {
        [Keysight.Ccl.Api.UI.ScpiName("NULL")]
        [Keysight.Ccl.Api.UI.GuiName("Null")]
        NULL,
        [Keysight.Ccl.Api.UI.ScpiName("DATA")]
        [Keysight.Ccl.Api.UI.GuiName("Data")]
        DATA
    }
    public enum enumPreambleFormat
    {
        /// <summary>
        /// The values skip 2: SISO is 0, MISO 1, SISO_Lite 3 and MISO_Lite 4. Each Lite form is its
        /// plain form plus 3, and a cast value of 2 is legal in C# but has no name here.
        /// </summary>
        SISO = 0,
        MISO = 1,
        SISO_Lite = 3,
        MISO_Lite = 4
    }
    public enum enumSpectrum
    {
        /// <summary>
        /// By the SCPI case convention the capitals are the short form, so NORMal stands for NORM
        /// or NORMAL and INVert for INV or INVERT.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("NORMal")]
        [Keysight.Ccl.Api.UI.GuiName("Normal")]
        Normal,
        [Keysight.Ccl.Api.UI.ScpiName("INVert")]
        [Keysight.Ccl.Api.UI.GuiName("Invert")]
        Invert
    }

    public enum enumPLPType
    {
        [Keysight.Ccl.Api.UI.ScpiName("CPLP")]
        [Keysight.Ccl.Api.UI.GuiName("Common PLP")]
        CPLP = 0,
        [Keysight.Ccl.Api.UI.ScpiName("DPLP1")]
        [Keysight.Ccl.Api.UI.GuiName("Data PLP Type1")]
        DPLP1 = 1,
        [Keysight.Ccl.Api.UI.ScpiName("DPLP2")]
        [Keysight.Ccl.Api.UI.GuiName("Data PLP Type2")]
        DPLP2 = 2
    }

    public enum enumPLPMod
    {
        /// <summary>
        /// The ScpiName puts the scheme first (QAM16) while the GuiName puts the point count first
        /// (16QAM). The values 0 to 3 rise with constellation size.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("QPSK")]
        [Keysight.Ccl.Api.UI.GuiName("QPSK")]
        QPSK = 0,
        [Keysight.Ccl.Api.UI.ScpiName("QAM16")]
        [Keysight.Ccl.Api.UI.GuiName("16QAM")]
        QAM16 = 1,
        [Keysight.Ccl.Api.UI.ScpiName("QAM64")]
        [Keysight.Ccl.Api.UI.GuiName("64QAM")]
        QAM64 = 2,
        [Keysight.Ccl.Api.UI.ScpiName("QAM256")]
        [Keysight.Ccl.Api.UI.GuiName("256QAM")]
        QAM256 = 3
    }
    public enum enumPilotPattern
    {
        /// <summary>
        /// Numbering starts at 1 so each value equals its pattern number; casting 5 gives PP5. The
        /// value 0, which an unset field holds, has no name.
        /// </summary>
        PP1 = 1,
        PP2 = 2,
        PP3 = 3,
        PP4 = 4,
        PP5 = 5,
        PP6 = 6,
        PP7 = 7,
        PP8 = 8
    }

    public enum enumPLPCR
    {
        /// <summary>
        /// Numeric order is not rate order. The two lowest rates, 1/3 and 2/5, are 6 and 7, after
        /// 5/6 at 5, so comparing values does not compare rates.
        /// </summary>
        CR_1of2 = 0,				//Code Rate 		= 1/2
        CR_3of5 = 1,				//Code Rate 		= 3/5
        CR_2of3 = 2,				//Code Rate 		= 2/3
        CR_3of4 = 3,				//Code Rate 		= 3/4
        CR_4of5 = 4, 				//Code Rate 		= 4/5
        CR_5of6 = 5, 				//Code Rate 		= 5/6
        CR_1of3 = 6, 				//Code Rate 		= 1/3
        CR_2of5 = 7 				//Code Rate 		= 2/5
    }
    public enum enumPLPPayloadType
    {
        [Keysight.Ccl.Api.UI.ScpiName("GFPS")]
        [Keysight.Ccl.Api.UI.GuiName("GFPS")]
        GFPS = 0,
        [Keysight.Ccl.Api.UI.ScpiName("GCS")]
        [Keysight.Ccl.Api.UI.GuiName("GCS")]
        GCS = 1,
        [Keysight.Ccl.Api.UI.ScpiName("GCE")]
        [Keysight.Ccl.Api.UI.GuiName("GCE")]
        GCE = 2,
        [Keysight.Ccl.Api.UI.ScpiName("TS")]
        [Keysight.Ccl.Api.UI.GuiName("TS")]
        TS = 3
    }
}
