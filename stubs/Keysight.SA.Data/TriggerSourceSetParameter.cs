// Stand-in for the host platform's data model: TriggerSourceSetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TriggerSourceSetParameter
    {
    }
}
