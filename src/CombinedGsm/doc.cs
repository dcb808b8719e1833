using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// This is the same pair as the other namespaces define, but as a separate type, so values have
    /// to be converted between them.
    /// </summary>
    public enum AverageType
    {
        [ScpiName("MAXimum")]
        Maximum,

        [ScpiName("MEAN")]
        Mean,
    }

    /// <summary>
    /// RMS ... "Straight" average, voltage is averaged over the time period defined by averages.
    ///
    /// VIDeo ... Logarithmically weighted average. Voltage is converted to dBm, averaged over the time period defined by averages, and then changed back to voltage.
    /// </summary>
    public enum AverageTypePvT
    {
        /// <summary>
        /// The remote name LOG is the one written out, and the aliases VIDeo and LPOWer are also
        /// accepted as input for the same member.
        /// </summary>
        [ScpiName("LOG")]
        [ScpiNameAlias("VIDeo")]
        [ScpiNameAlias("LPOWer")]  // HELP_pvtcondchan_experr still indicates /experr/... but there's no effect there.
        LOG,

        /// <summary>
        /// RMS also accepts the alias POWer, matching the RMS description above.
        /// </summary>
        [ScpiName("RMS")]
        [ScpiNameAlias("POWer")]
        RMS,
    }

    /// <summary>
    /// Members go from ONE to TEN with the values 0 to 9, so the trace number is the value plus
    /// one; FULL is 10.
    /// </summary>
    public enum DiagTrace // SCPI DIAGnostics:TRACe
    {
        [ScpiName("ONE")]
        One,

        [ScpiName("TWO")]
        Two,

        [ScpiName("THREE")]
        Three,

        [ScpiName("FOUR")]
        Four,

        [ScpiName("FIVE")]
        Five,

        [ScpiName("SIX")]
        Six,

        [ScpiName("SEVEN")]
        Seven,

        [ScpiName("EIGHT")]
        Eight,

        [ScpiName("NINE")]
        Nine,

        [ScpiName("TEN")]
        Ten,

        [ScpiName("FULL")]
        Full,
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a member, and Off comes last with the value 4 rather than
    /// being the default.
    /// </summary>
    public enum MarkerFunctionType
    {
        [ScpiName(@"NOISe")]
        Noise = 1,

        [ScpiName(@"BPOWer")]
        BandPower,

        [ScpiName(@"BDENsity")]
        BandDensity,

        [ScpiName(@"OFF")]
        Off,
    }

    /// <summary>
    /// The only member is 1, so the default 0 of an unset field is not a valid trace.
    /// </summary>
    public enum MarkerTraceEnum
    {
        [ScpiName("Trace1")]
        Trace1 = 1,
    }

    /// <summary>
    /// NumOfRegions must remain the last member, because its value of 26 counts the letter regions
    /// A to Z.
    /// </summary>
    public enum PvTRegion
    {
        /// <summary>
        /// Each region's value is its letter's position counted from 0, with A as 0 and Z as 25.
        /// </summary>
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        /// <summary>
        /// Adding a region before this line raises the count automatically; adding one after it
        /// would break the count.
        /// </summary>
        NumOfRegions,
    }

    /// <summary>
    /// The Window type enumerations to be used for calling
    /// WindowCatalog.GetWindowById() function.
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// No values are pinned here, so the window ids run from 0 to 5 in this declared order.
        /// </summary>
        [ScpiName("MLISt")]
        [GuiName("Summary")]
        SUMMARY,

        [ScpiName("PARameter")]
        [GuiName("Parameter")]
        Parameter,

        /// <summary>
        /// The attribute order differs from the other members, but that has no effect on the
        /// values.
        /// </summary>
        [GuiName("Result")]
        [ScpiName("RESult")]
        RESULT,

        [ScpiName("PVTime")]
        [GuiName("Power vs. Time")]
        PVT,

        [ScpiName("ZSPan")]
        [GuiName("Zero Span")]
        ZeroSpan,

        /// <summary>
        /// RFENVELOPE is 5 here, whereas in the WiMAX and WLAN view enums it is 1.
        /// </summary>
        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RFENVELOPE,
    }
}  // End of namespace.
