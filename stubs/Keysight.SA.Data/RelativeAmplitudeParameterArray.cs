// Stand-in for the host platform's data model: RelativeAmplitudeParameterArray (Keysight.SA.Data), an array of RelativeAmplitudeParameter elements.
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameterArray : ParameterArray<IRelativeAmplitudeParameter, double>, IRelativeAmplitudeParameterArray
    {
        protected override IParameter CreateElement() { return new RelativeAmplitudeParameter(); }
    }
}
