// Stand-in for the host platform's data model: XAxisUnits (BriroDor.Types).
namespace BriroDor.Types
{
    public enum XAxisUnits
    {
        Time,
        Frequency,
    }
}
