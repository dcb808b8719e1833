// Stand-in for the host platform's data model: AutoOffOnOptions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AutoOffOnOptions
    {
        off,
        on,
    }
}
