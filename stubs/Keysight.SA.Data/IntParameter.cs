// Stand-in for the host platform's data model: IntParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IntParameter : NumericParameter<int>, IIntParameter
    {
        public IntParameter() : base(int.MinValue, int.MaxValue) { }
        double INumericParameter.MinValue { get { return MinValue; } set { MinValue = (int)value; } }
        double INumericParameter.MaxValue { get { return MaxValue; } set { MaxValue = (int)value; } }
        double INumericParameter.Value { get { return Value; } set { Value = (int)value; } }
    }
}
