// Stand-in for the host platform's data model: LeftRight (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LeftRight
    {
        Right,
    }
}
