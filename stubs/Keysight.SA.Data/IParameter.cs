// Stand-in for the host platform's data model: IParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameter : IScpiFactoryObject
    {
        string FormattedValue { get; set; }
        ParameterArray ParameterArray { get; }
        bool SetIfNeeded(object value);
        TValue GetValue<TValue>();
    }

    public interface IParameter<T> : IParameter
    {
        new T Value { get; set; }
        new T DefaultValue { get; set; }
        bool SetIfNeeded(T value);
    }
}
