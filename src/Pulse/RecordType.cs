/*
 * Defines short-backed codes: zero for None, then consecutive values 10 through 20 for eleven
 * named record kinds.
 */
namespace BriroDor.Measurements.Pulse
{
    internal enum RecordType : short
    {
        None = 0,
        FileHeader = 10,
        MeasurementHeader = 11,
        DataHeader = 12,
        VectorHeader = 13,
        ChannelHeader = 14,
        ScanStruct = 15,
        XData = 16,
        YData = 17,
        ScanBig = 18,
        ScanVariable = 19,
        Comment = 20,
    }
}
