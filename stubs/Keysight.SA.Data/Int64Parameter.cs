// Stand-in for the host platform's data model: Int64Parameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Int64Parameter : NumericParameter<long>, IInt64Parameter
    {
        public Int64Parameter() : base(long.MinValue, long.MaxValue) { }
        double INumericParameter.MinValue { get { return MinValue; } set { MinValue = (long)value; } }
        double INumericParameter.MaxValue { get { return MaxValue; } set { MaxValue = (long)value; } }
        double INumericParameter.Value { get { return Value; } set { Value = (long)value; } }
    }
}
