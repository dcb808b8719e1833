// Stand-in for the host platform's data model: MarkerMarkAllPeaksStateFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerMarkAllPeaksStateFactory
    {
    }
}
