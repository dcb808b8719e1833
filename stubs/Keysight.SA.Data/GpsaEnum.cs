// Stand-in for the host platform's data model: GpsaEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GpsaEnum
    {
        RtDisplayTrace,
        Trace1,
        Trace2,
    }
}
