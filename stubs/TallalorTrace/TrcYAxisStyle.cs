// Stand-in for the host platform's VSA engine: TrcYAxisStyle (TallalorTrace). The graph controls keep this setting
// as YAxisType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcYAxisStyle
    {
        private readonly int _value;
        private TrcYAxisStyle(int value) { _value = value; }
        public static explicit operator TrcYAxisStyle(int value) { return new TrcYAxisStyle(value); }
        public static explicit operator int(TrcYAxisStyle value) { return value._value; }
        public static implicit operator TrcYAxisStyle(Keysight.SA.Data.YAxisType value) { return new TrcYAxisStyle((int)value); }
        public static implicit operator Keysight.SA.Data.YAxisType(TrcYAxisStyle value) { return (Keysight.SA.Data.YAxisType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
