// Stand-in for the host platform's data model: CoordinateType (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum CoordinateType
    {
    }
}
