// Stand-in for the host platform's data model: BBIQGainRangeDBmParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BBIQGainRangeDBmParameter
    {
    }
}
