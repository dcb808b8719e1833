// Stand-in for the host platform's data model: MarkerYParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerYParameterArray
    {
    }
}
