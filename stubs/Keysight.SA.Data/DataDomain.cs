// Stand-in for the host platform's data model: DataDomain (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataDomain
    {
        ddDISCRETE,
        ddFREQUENCY,
        ddTIME,
    }
}
