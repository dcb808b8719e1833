// Stand-in for the host platform's data model: SwitchableParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SwitchableParameterArray
    {
    }
}
