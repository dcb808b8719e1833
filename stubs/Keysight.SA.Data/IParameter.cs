// Stand-in for the host platform's data model: IParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameter : IScpiFactoryObject, IParameterLwr
    {
        string FormattedValue { get; set; }
        ParameterArray ParameterArray { get; }
        double MinValue { get; set; }
        double MaxValue { get; set; }
        string FormattedValueSuffix { get; set; }
        bool SetIfNeeded(object value);
        TValue GetValue<TValue>();
        ISADataElement DataElement { get; }
    }

    public interface IParameter<T> : IParameter
    {
        new T Value { get; set; }
        new T DefaultValue { get; set; }
        new T PreviousValue { get; }
        bool SetIfNeeded(T value);
        bool IsValid(T value);
    }
}
