// Stand-in for the host platform's data model: DetectorOption (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum DetectorOption
    {
    }
}
