// Stand-in for the host platform's data model: _dataSerializers (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _dataSerializers
    {
    }
}
