// Stand-in for the host platform's data model: RelativeAmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameter : DoubleParameter, IRelativeAmplitudeParameter
    {
    }
}
