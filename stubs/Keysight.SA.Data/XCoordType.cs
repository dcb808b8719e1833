// Stand-in for the host platform's data model: XCoordType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum XCoordType
    {
        Linear,
        Log,
        XScaleLinear,
        XScaleLog,
    }
}
