// Stand-in for the host platform's data model: PhysicsInformation (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PhysicsInformation
    {
    }
}
