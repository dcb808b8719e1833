// Stand-in for the host platform's data model: AmplitudeUnitParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AmplitudeUnitParameter
    {
    }
}
