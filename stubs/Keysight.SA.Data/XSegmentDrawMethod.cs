// Stand-in for the host platform's data model: XSegmentDrawMethod (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum XSegmentDrawMethod
    {
        sdmALWAYS_VISIBLE,
    }
}
