// Stand-in for the host platform's data model: NativeSingleListValue (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NativeSingleListValue
    {
    }
}
