// Stand-in for the host platform's data model: FrequencyErrorDepInfo (BriroDor.Data).
namespace BriroDor.Data
{
    public class FrequencyErrorDepInfo
    {
    }
}
