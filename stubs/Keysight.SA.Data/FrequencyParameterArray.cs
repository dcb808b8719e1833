// Stand-in for the host platform's data model: FrequencyParameterArray (Keysight.SA.Data), an array of FrequencyParameter elements.
namespace Keysight.SA.Data
{
    public class FrequencyParameterArray : ParameterArray<IFrequencyParameter, double>, IFrequencyParameterArray
    {
        protected override IParameter CreateElement() { return new FrequencyParameter(); }
    }
}
