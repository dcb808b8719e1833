// Stand-in for the host platform's data model: MeasResultState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum MeasResultState
    {
    }
}
