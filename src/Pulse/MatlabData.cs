/*
 * Data type codes with gaps at 0, 8, 10 and 11: Double is 9, Int64 is 12, and Matrix through Utf32
 * take 14–18.
 */
namespace BriroDor.Measurements.Pulse
{
    public enum MatlabData
    {
        Int8        = 1,
        UInt8       = 2,
        Int16       = 3,
        UInt16      = 4,
        Int32       = 5,
        UInt32      = 6,
        Single      = 7,
        Double      = 9,
        Int64       = 12,
        UInt64      = 13,
        Matrix      = 14,
        Compressed  = 15,
        Utf8        = 16,
        Utf16       = 17,
        Utf32       = 18,
    }
}
