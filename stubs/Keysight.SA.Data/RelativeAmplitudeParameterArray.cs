// Stand-in for the host platform's data model: RelativeAmplitudeParameterArray (Keysight.SA.Data), an array of RelativeAmplitudeParameter elements.
namespace Keysight.SA.Data
{
    public class RelativeAmplitudeParameterArray : ParameterArray<IRelativeAmplitudeParameter, double>, IRelativeAmplitudeParameterArray
    {
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IRelativeAmplitudeParameter)value; } }
        protected override IParameter CreateElement() { return new RelativeAmplitudeParameter(); }
    }
}
