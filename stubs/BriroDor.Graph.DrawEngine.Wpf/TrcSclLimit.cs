// Stand-in for the host platform's graphs and drawing engine: TrcSclLimit (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as ScaleLimitType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcSclLimit
    {
        private readonly int _value;
        private TrcSclLimit(int value) { _value = value; }
        public static explicit operator TrcSclLimit(int value) { return new TrcSclLimit(value); }
        public static explicit operator int(TrcSclLimit value) { return value._value; }
        public static implicit operator TrcSclLimit(Keysight.SA.Data.ScaleLimitType value) { return new TrcSclLimit((int)value); }
        public static implicit operator Keysight.SA.Data.ScaleLimitType(TrcSclLimit value) { return (Keysight.SA.Data.ScaleLimitType)value._value; }
        public static explicit operator TrcSclLimit(TallalorTrace.TrcSclLimit value) { return new TrcSclLimit((int)value); }
        public static explicit operator TallalorTrace.TrcSclLimit(TrcSclLimit value) { return (TallalorTrace.TrcSclLimit)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
