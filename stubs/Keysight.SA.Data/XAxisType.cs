// Stand-in for the host platform's data model: XAxisType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum XAxisType
    {
        Auto,
        Manual,
    }
}
