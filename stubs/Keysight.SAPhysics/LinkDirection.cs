// Stand-in for the host platform's services: LinkDirection (Keysight.SAPhysics).
namespace Keysight.SAPhysics
{
    public enum LinkDirection
    {
        Downlink,
    }
}
