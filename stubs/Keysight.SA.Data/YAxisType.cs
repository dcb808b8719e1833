// Stand-in for the host platform's data model: YAxisType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum YAxisType
    {
        Auto,
        Limit,
        Manual,
    }
}
