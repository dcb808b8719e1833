/*
 * Enums for the TdPvT measurement's averaging type, marker trace, mask choice and slot selection.
 * Where a member has a SCPI keyword, it is given by ScpiName.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdPvT
{
    public enum AverageTypePvT
    {
        /// <summary>
        /// ScpiNameAlias adds a second keyword for the same member: LPOWer for Log and POWer for
        /// Rms.
        /// </summary>
        [ScpiName("LOG")]
        [ScpiNameAlias("LPOWer")]
        Log = 0,
        [ScpiName("RMS")]
        [ScpiNameAlias("POWer")]
        Rms = 1
    }

    public enum MarkerTraceType
    {
        [ScpiName("RFENvelope")]
        Rfenvelope = 1,
        [ScpiName("MAXHold")]
        Maxhold = 2,
        [ScpiName("MINHold")]
        Minhold = 3,
        [ScpiName("UMASk")]
        UpperLimitMask = 4,
        [ScpiName("LMASk")]
        LowerLimitMask = 5
    }

    public enum MaskSelection
    {
        /// <summary>
        /// The SCPI keyword CUSTom maps to UserDefine, which is 0 and therefore the default.
        /// </summary>
        [ScpiName("CUSTom")]
        UserDefine = 0,
        [ScpiName("STANdard")]
        Standard = 1
    }

    public enum PvTSlot
    {
        /// <summary>
        /// The order is TS0, DwPTS, UpPTS, then TS1 to TS6, so TS1 is 3, not 1. NumOfSlots is 9,
        /// the count of the members before it.
        /// </summary>
        TS0 = 0,
        DwPTS = 1,
        UpPTS = 2,
        TS1 = 3,
        TS2 = 4,
        TS3 = 5,
        TS4 = 6,
        TS5 = 7,
        TS6 = 8,
        NumOfSlots = 9
    }
}
