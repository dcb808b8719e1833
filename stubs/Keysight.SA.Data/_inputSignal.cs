// Stand-in for the host platform's data model: _inputSignal (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _inputSignal
    {
    }
}
