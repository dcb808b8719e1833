/*
 * Declares the view presets with their SCPI names, and string keys for result data.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Only Basic has an explicit value, and the rest follow as 1 to 7, so inserting a member
    /// renumbers all that come after it.
    /// </summary>
    public enum ViewPresets
    {
        [ScpiName("BASic")]
        Basic = 0,

        [ScpiName("SUMMary")]
        Summary,

        [ScpiName("RBSLot")]
        RBSlot,

        [ScpiName("SUBCarrier")]
        Subcarrier,

        [ScpiName("MIMO")]
        MIMO,

        [ScpiName("CROSs")]
        CrossCarriers,

        [ScpiName("DIQ")]
        DerotatedIQ,

        [ScpiName("MINFo")]
        MIMOInfo,
    }

    /// <summary>
    /// Each key's text equals its constant name, e.g. ErrorStatus is "ErrorStatus".
    /// </summary>
    internal static class NameStringResult
    {
        public const String ScalarResults = "ScalarResults";
        public const String ScalarCrossCCResults = "ScalarCrossCCResults";
        public const String FrameSummaryScalareResults = "FrameSummaryScalareResults";
        public const String ErrorStatus = "ErrorStatus";
        public const String ScalarIQOffsetResults = "ScalarIQOffsetResults";
    }
}
