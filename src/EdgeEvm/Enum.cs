namespace BriroDor.Measurements.EdgeEvm
{
    // Scalar Results from the ASIC(to be displayed on the Screen)
    public enum EdgeEvmScalarResults
    {
        SRES_EVM_95th = 0,   /* EVM 95% */
        SRES_EVM_RMS = 1,   /* EVM RMS */
        SRES_EVM_RMS_MAX = 2,  
        SRES_EVM_PEAK = 3,   /* EVM Peak */
        SRES_EVM_PEAK_MAX = 4,
        SRES_EVM_PEAK_SYM = 5,
        SRES_MAG_ERR = 6,   /* Magnitude Error */
        SRES_MAG_ERR_MAX = 7,
        SRES_PHASE_ERR = 8,   /* Phase Error */
        SRES_PHASE_ERR_MAX = 9,
        SRES_FREQ_ERR = 10,   /* Frequency Error */
        SRES_FREQ_ERR_MAX = 11,
        SRES_IQ_OFFSET = 12,   /* IQ Offset */
        SRES_DROOP_ERR = 13,   /* Droop Error */
        SRES_T0_OFFSET = 14,   /* T0 Offset */
        SRES_AMPM_OFFSET = 15,   /* AMPM Offset */
        SRES_TSC = 16   /* Time Slot Counter */
    }

    public enum TestConditionType
    {
        [Keysight.Ccl.Api.UI.ScpiName("NORMal")]
        Normal = 0,
        [Keysight.Ccl.Api.UI.ScpiName("EXTReme")]
        Extreme = 1
    }

    // Vector Results from the ASIC(to be displayed on the Screen)
    public enum EdgeEvmVectorResults
    {
        EDGE_VRES_IQ_RAWDATA = 0,
        EDGE_VRES_EVM = 2,      /* EVM vector */
        EDGE_VRES_MAG_ERR = 3,      /* Magnitude Error vector */
        EDGE_VRES_PHASE_ERR = 4,      /* Phase Error vector */
        EDGE_VRES_CORRECTED_IQ = 5,      /* Corrected IQ as read by DSP from ASIC */
        EDGE_VRES_PASS_FAIL = 6,      /* Pass Fail results from the ASIC */
        EDGE_VRES_DATA_BITS = 7,      /* Decoded Data Bit Stream */
        EDGE_VRES_CORRECTED_DEROTATED_IQ = 9,     /* Corrected and Derotated IQ as read by DSP from ASIC */
        EDGE_VRES_EVM_MAX,     /* Keep track of largest EVM MAX values across bursts */
        EDGE_VRES_EVM_MIN,          /* Keep track of largest EVM MIN values across bursts */
        EDGE_VRES_MAG_ERR_MAX,      /* Max burst presence of Mag Err */
        EDGE_VRES_MAG_ERR_MIN,      /* Min burst presence of Mag Err */
        EDGE_VRES_PHASE_ERR_MAX,    /* Max burst presence of Phase Err */
        EDGE_VRES_PHASE_ERR_MIN,    /* Min burst presence of Phase Err */
        EDGE_VRES_DATA_BITS_OSC0,   /* Decoded Data Bits for Trace 16 from Osc regs 0-3 */
        EDGE_VRES_DATA_BITS_OSC1,   /* Decoded Data Bits for Trace 17 from Osc regs 0-3 */
        EDGE_VRES_DATA_BITS_OSC2,   /* Decoded Data Bits for Trace 18 from Osc regs 0-3 */
        EDGE_VRES_DATA_BITS_OSC3,   /* Decoded Data Bits for Trace 19 from Osc regs 0-3 */

        EDGE_VRES_PAYLOAD_DATA_BITS_OSC0,   /* Decoded Data Bits for Trace 20 from Osc regs 0-3 */
        EDGE_VRES_PAYLOAD_DATA_BITS_OSC1,   /* Decoded Data Bits for Trace 21 from Osc regs 0-3 */
        EDGE_VRES_PAYLOAD_DATA_BITS_OSC2,   /* Decoded Data Bits for Trace 22 from Osc regs 0-3 */
        EDGE_VRES_PAYLOAD_DATA_BITS_OSC3,   /* Decoded Data Bits for Trace 23 from Osc regs 0-3 */

        /// <summary>
        /// Index 24 has to line up with trace 24, which holds the scalars used for the overall
        /// pass/fail result.
        /// </summary>
        EDGE_VRES_SCALARS_3,                /* Scalars for Trace 24 - Needed for total test pass/fail result */
        EDGE_VRES_PASS_FAIL_XA7,            /* Pass Fail for XA7 filter */

    }

    /////windows available for enhanced IQ_Error mode:
    public enum IqErrorWindowType
    {
        MagErrorWindow,
        PhaseErrorWindow,
        EvmWindow,
        MetricsWindow,
        /// <summary>
        /// None is not a window; it stands for no window having focus.
        /// </summary>
        None //Used when none of the windows is in focus - just an dummy type
    }
    public enum TimeOffsetUnitType
    {
        [Keysight.Ccl.Api.UI.ScpiName("SYMBol")]
        Symbol = 0,
        [Keysight.Ccl.Api.UI.ScpiName("SECond")]
        Second = 1
    }



    /// <summary>
    /// These numbers match the EdgeEvmVectorResults index for each trace: EVM 2, MagError 3,
    /// PhaseError 4, IQPolar 5. The max and min hold traces use 10 to 15, where EVM comes before
    /// Mag Error and Phase Error, so the numbers do not follow the declared order.
    /// </summary>
    public enum MarkerTrace
    {
        [Keysight.Ccl.Api.UI.ScpiName("MERRor"), Keysight.Ccl.Api.UI.GuiName("Mag Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "MagError")]
        MagError = 3,
        [Keysight.Ccl.Api.UI.ScpiName("PERRor"), Keysight.Ccl.Api.UI.GuiName("Phase Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "PhaseError")]
        PhaseError = 4,
        [Keysight.Ccl.Api.UI.ScpiName("EVM"), Keysight.Ccl.Api.UI.GuiName("EVM"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "Evm")]
        EVM = 2,
        [Keysight.Ccl.Api.UI.ScpiName("POLar"), Keysight.Ccl.Api.UI.GuiName("IQ Polar"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "IqPolar")]
        IQPolar = 5,
        /// <summary>
        /// Max and min hold items give a wide and a narrow menu name; \n in the verbatim GuiName is
        /// two literal characters, not a newline.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("MAXMerror"), Keysight.Ccl.Api.UI.GuiName(@"Max Hold\nMag Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.ShowWideInMenu, "MaxHoldMagErrorLong",
            BriroDor.Types.UIUsage.ShowNarrowInMenu, "MaxHoldMagErrorShort")]
        MaxMagError = 12,
        [Keysight.Ccl.Api.UI.ScpiName("MINMerror"), Keysight.Ccl.Api.UI.GuiName(@"Min Hold\nMag Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.ShowWideInMenu, "MinHoldMagErrorLong",
            BriroDor.Types.UIUsage.ShowNarrowInMenu, "MinHoldMagErrorShort")]
        MinMagError = 13,
        [Keysight.Ccl.Api.UI.ScpiName("MAXPerror"), Keysight.Ccl.Api.UI.GuiName(@"Max Hold\nPhase Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.ShowWideInMenu, "MaxHoldPhaseErrorLong",
            BriroDor.Types.UIUsage.ShowNarrowInMenu, "MaxHoldPhaseErrorShort")]
        MaxPhaseError = 14,
        [Keysight.Ccl.Api.UI.ScpiName("MINPerror"), Keysight.Ccl.Api.UI.GuiName(@"Min Hold\nPhase Error"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.ShowWideInMenu, "MinHoldPhaseErrorLong",
            BriroDor.Types.UIUsage.ShowNarrowInMenu, "MinHoldPhaseErrorShort")]
        MinPhaseError = 15,
        [Keysight.Ccl.Api.UI.ScpiName("MAXEvm"), Keysight.Ccl.Api.UI.GuiName(@"Max Hold\nEVM"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "MaxHoldEvm")]
        MaxEVM = 10,
        [Keysight.Ccl.Api.UI.ScpiName("MINEvm"), Keysight.Ccl.Api.UI.GuiName(@"Min Hold\nEVM"),
            BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.All, "MinHoldEvm")]
        MinEVM = 11
    }
}
