/*
 * Declares the maximum cyclic shift and sounding type choices; cyclic shift codes run 0 to 5, not
 * by size.
 */
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    public enum MaxCyclicShiftType
    {
        P4 = 0,
        P8 = 1,
        P16 = 2,
        P32 = 3,
        P9 = 4,
        P18 = 5,
    }

    public enum SoundingType
    {
        TypeA,
        TypeB,
    }
}
