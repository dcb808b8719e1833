// Stand-in for the host platform's data model: InputFreqSetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InputFreqSetParameter
    {
    }
}
