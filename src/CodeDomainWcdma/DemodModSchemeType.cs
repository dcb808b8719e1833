namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Modulation scheme
    /// </summary>
    public enum DemodModSchemeType
    {
        /// <summary>QPSK</summary>
        [Keysight.Ccl.Api.UI.ScpiName("QPSK")]
        [Keysight.Ccl.Api.UI.GuiName("QPSK")]
        QPSK = 0,
        /// <summary>16QAM</summary>
        [Keysight.Ccl.Api.UI.ScpiName("QAM16")]
        [Keysight.Ccl.Api.UI.GuiName("16QAM")]
        QAM16 = 2,
        /// <summary>64QAM</summary>
        [Keysight.Ccl.Api.UI.ScpiName("QAM64")]
        [Keysight.Ccl.Api.UI.GuiName("64QAM")]
        QAM64 = 4,
        /// <summary>Auto</summary>
        [Keysight.Ccl.Api.UI.ScpiName("AUTO")]
        [Keysight.Ccl.Api.UI.GuiName("Auto")]
        Auto = 5
    }
}
