// Stand-in for the host platform's data model: AmplitudeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AmplitudeParameterArray
    {
    }
}
