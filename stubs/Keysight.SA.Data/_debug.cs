// Stand-in for the host platform's data model: _debug (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _debug
    {
    }
}
