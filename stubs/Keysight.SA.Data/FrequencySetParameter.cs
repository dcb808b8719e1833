// Stand-in for the host platform's data model: FrequencySetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FrequencySetParameter
    {
    }
}
