// Stand-in for the host platform's graphs and drawing engine: TrcBaseType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as BaseType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcBaseType
    {
        private readonly int _value;
        private TrcBaseType(int value) { _value = value; }
        public static explicit operator TrcBaseType(int value) { return new TrcBaseType(value); }
        public static explicit operator int(TrcBaseType value) { return value._value; }
        public static implicit operator TrcBaseType(Keysight.SA.Data.BaseType value) { return new TrcBaseType((int)value); }
        public static implicit operator Keysight.SA.Data.BaseType(TrcBaseType value) { return (Keysight.SA.Data.BaseType)value._value; }
        public static explicit operator TrcBaseType(TallalorTrace.TrcBaseType value) { return new TrcBaseType((int)value); }
        public static explicit operator TallalorTrace.TrcBaseType(TrcBaseType value) { return (TallalorTrace.TrcBaseType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
