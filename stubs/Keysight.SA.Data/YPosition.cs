// Stand-in for the host platform's data model: YPosition (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum YPosition
    {
        Outside,
    }
}
