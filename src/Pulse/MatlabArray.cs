/*
 * Array class codes stored as a byte, from Cell = 1 to UInt64 = 15; no member is 0, so
 * default(MatlabArray) matches no name.
 */
namespace BriroDor.Measurements.Pulse
{
    public enum MatlabArray : byte
    {
        Cell        = 1,
        Structure   = 2,
        Object      = 3,
        Character   = 4,
        Sparse      = 5,
        Double      = 6,
        Single      = 7,
        Int8        = 8,
        UInt8       = 9,
        Int16       = 10,
        UInt16      = 11,
        Int32       = 12,
        UInt32      = 13,
        Int64       = 14,
        UInt64      = 15
    }
}
