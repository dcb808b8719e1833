// Stand-in for the host platform's data model: MarkerYType (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum MarkerYType
    {
        Regular,
    }
}
