// Stand-in for the host platform's graphs and drawing engine: TrcXAxisStyle (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as XAxisType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcXAxisStyle
    {
        private readonly int _value;
        private TrcXAxisStyle(int value) { _value = value; }
        public static explicit operator TrcXAxisStyle(int value) { return new TrcXAxisStyle(value); }
        public static explicit operator int(TrcXAxisStyle value) { return value._value; }
        public static implicit operator TrcXAxisStyle(Keysight.SA.Data.XAxisType value) { return new TrcXAxisStyle((int)value); }
        public static implicit operator Keysight.SA.Data.XAxisType(TrcXAxisStyle value) { return (Keysight.SA.Data.XAxisType)value._value; }
        public static explicit operator TrcXAxisStyle(TallalorTrace.TrcXAxisStyle value) { return new TrcXAxisStyle((int)value); }
        public static explicit operator TallalorTrace.TrcXAxisStyle(TrcXAxisStyle value) { return (TallalorTrace.TrcXAxisStyle)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
