// Stand-in for the host platform's data model: _header (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _header
    {
    }
}
