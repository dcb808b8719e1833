using System;
using System.Linq;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

using BriroDor.Graph.DrawEngine;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Enumerated type to define modulation quality views
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// Views are numbered from 1, so 0 matches no view.
        /// </summary>
        [ScpiName("POLar")]
        IQPolar = 1,
        [ScpiName("ERRor")]
        ErrorVsTime = 2,
        /// <summary>
        /// The keyword "PGRaph" selects the code domain power view and "TABLe" the peak and average
        /// metrics.
        /// </summary>
        [ScpiName("PGRaph")]
        CodeDomainPower = 3,
        [ScpiName("TABLe")]
        PeakAverageMetrics = 4,
        [ScpiName("SUMMary")]
        CaptureTimeSummary = 5,
        [ScpiName("CDError")]
        SlotCdeEvm = 6,
    }

    /// <summary>
    /// Enumerated type to define offset units: seconds or chips
    /// </summary>
    public enum TimeOffsetUnit
    {
        [ScpiName("CHIP")]
        Chip = 0,
        [ScpiName("SECond")]
        Second = 1,
    }

    /// <summary>
    /// Enumerated Type to define the interval during which the data is captured relative
    /// to the trigger.
    /// </summary>
    public enum CaptureIntervalType
    {
        /// <summary>
        /// These capture lengths carry no remote keyword, so they are not set through these enum
        /// attributes.
        /// </summary>
        SLOT_1 = 0,
        SLOT_3 = 1,
        FRAME_1 = 2,
    }

    /// <summary>
    /// Enumerated Type to define the trace that is to be marked on the screen when Marker 1 is
    /// placed at the peak and Marker 4 is enabled.
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>
        /// Marker trace values are not in the order listed: Polar is 5, frequency error is 11, and
        /// 0, 1, 6 and 7 are unused. Set or compare by name, never by position.
        /// </summary>
        [ScpiName("POLar"), GuiName("Polar"), EnumGuiName(UIUsage.All, "IqMeasuredPolar")]
        Polar = 5,
        [ScpiName("EVM"), GuiName("EVM"), EnumGuiName(UIUsage.All, "Evm")]
        Evm = 2,
        [ScpiName("MERRor"), GuiName("Mag Error"), EnumGuiName(UIUsage.All, "MagError")]
        MagError = 3,
        [ScpiName("PERRor"), GuiName("Phase Error"), EnumGuiName(UIUsage.All, "PhaseError")]
        PhaseError = 4,
        /// <summary>
        /// CDP uses separate short and long resource keys for its screen text.
        /// </summary>
        [ScpiName("CDPower"), GuiName("CDP"), EnumGuiName(UIUsage.Short, "CodeDomainPowerShort", UIUsage.Long, "CodeDomainPowerLong")]
        Cdp = 8,
        [ScpiName("FERRor"), GuiName("Frequency Error"), EnumGuiName(UIUsage.All, "FrequencyError")]
        FreqError = 11,
        [ScpiName("EVMSlot"), GuiName("Slot EVM"), EnumGuiName(UIUsage.All, "SlotEvm")]
        EvmSlot = 9,
        [ScpiName("PCDE"), GuiName("Peak CDE"), EnumGuiName(UIUsage.All, "PeakCde")]
        PeakCde = 10,
        // The chip-position trace that markers can sit on; it takes the unused value 0.
        Chip = 0,
    }

}
