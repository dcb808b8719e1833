// Stand-in for the host platform's data model: RelativeAmplitudeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameterArray
    {
    }
}
