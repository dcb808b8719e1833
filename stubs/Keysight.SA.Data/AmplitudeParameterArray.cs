// Stand-in for the host platform's data model: AmplitudeParameterArray (Keysight.SA.Data), an array of AmplitudeParameter elements.
namespace Keysight.SA.Data
{
    public class AmplitudeParameterArray : ParameterArray<IAmplitudeParameter, double>, IAmplitudeParameterArray
    {
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IAmplitudeParameter)value; } }
        protected override IParameter CreateElement() { return new AmplitudeParameter(); }
    }
}
