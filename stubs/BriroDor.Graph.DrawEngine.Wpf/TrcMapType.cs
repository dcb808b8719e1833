// Stand-in for the host platform's graphs and drawing engine: TrcMapType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as MapType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcMapType
    {
        private readonly int _value;
        private TrcMapType(int value) { _value = value; }
        public static explicit operator TrcMapType(int value) { return new TrcMapType(value); }
        public static explicit operator int(TrcMapType value) { return value._value; }
        public static implicit operator TrcMapType(BriroDor.Graph.DrawEngine.Wpf.MapType value) { return new TrcMapType((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.Wpf.MapType(TrcMapType value) { return (BriroDor.Graph.DrawEngine.Wpf.MapType)value._value; }
        public static explicit operator TrcMapType(TallalorTrace.TrcMapType value) { return new TrcMapType((int)value); }
        public static explicit operator TallalorTrace.TrcMapType(TrcMapType value) { return (TallalorTrace.TrcMapType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
