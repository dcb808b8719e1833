// Stand-in for the host platform's data model: ScaleLimitType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ScaleLimitType
    {
        DataAllowance,
        DataMinMax,
    }
}
