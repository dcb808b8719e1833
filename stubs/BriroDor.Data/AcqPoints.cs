// Stand-in for the host platform's data model: AcqPoints (BriroDor.Data).
namespace BriroDor.Data
{
    public enum AcqPoints
    {
        Point1001,
    }
}
