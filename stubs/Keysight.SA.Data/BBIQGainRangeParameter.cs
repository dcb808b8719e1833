// Stand-in for the host platform's data model: BBIQGainRangeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BBIQGainRangeParameter
    {
    }
}
