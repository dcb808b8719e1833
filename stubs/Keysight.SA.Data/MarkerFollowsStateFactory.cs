// Stand-in for the host platform's data model: MarkerFollowsStateFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerFollowsStateFactory
    {
    }
}
