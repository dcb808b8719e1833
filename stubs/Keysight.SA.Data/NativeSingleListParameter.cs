// Stand-in for the host platform's data model: NativeSingleListParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NativeSingleListParameter
    {
    }
}
