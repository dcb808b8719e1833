// Stand-in for the host platform's data model: enumRadioBW (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum enumRadioBW
    {
        BW_6,
    }
}
