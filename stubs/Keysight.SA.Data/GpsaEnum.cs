// Stand-in for the host platform's data model: GpsaEnum (Keysight.SA.Data), index names of the
// swept analyzer's arrays: RtDisplayTrace names the entries of the display-trace arrays.
namespace Keysight.SA.Data
{
    public static class GpsaEnum
    {
        public static class RtDisplayTrace
        {
            public const int Trace1 = 0;
            public const int Trace2 = 1;
        }
    }
}
