// Stand-in for the host platform's data model: RelativeAmplitudeUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeUnit
    {
    }
}
