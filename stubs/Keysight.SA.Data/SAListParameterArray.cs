// Stand-in for the host platform's data model: SAListParameterArray<T> (Keysight.SA.Data), an array
// of typed list parameters.
namespace Keysight.SA.Data
{
    public class SAListParameterArray<T> : ParameterArray<SAListParameter<T>, SAListValue<T>>
    {
        protected override IParameter CreateElement() { return new SAListParameter<T>(); }
    }
}
