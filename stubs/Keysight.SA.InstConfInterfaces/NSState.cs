// Stand-in for the host platform's data model: NSState (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum NSState
    {
    }
}
