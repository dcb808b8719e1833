// Stand-in for the host platform's data model: IntParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IntParameter
    {
    }
}
