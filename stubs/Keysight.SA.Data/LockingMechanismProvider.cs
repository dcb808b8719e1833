// Stand-in for the host platform's data model: LockingMechanismProvider (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LockingMechanismProvider
    {
    }
}
