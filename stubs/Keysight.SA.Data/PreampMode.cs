// Stand-in for the host platform's data model: PreampMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PreampMode
    {
    }
}
