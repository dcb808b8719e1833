// Stand-in for the host platform's data model: AmplitudeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AmplitudeParameter : DoubleParameter, IAmplitudeParameter
    {
    }
}
