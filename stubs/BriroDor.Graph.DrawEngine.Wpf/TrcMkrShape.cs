// Stand-in for the host platform's graphs and drawing engine: TrcMkrShape (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as MkrShapeType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcMkrShape
    {
        private readonly int _value;
        private TrcMkrShape(int value) { _value = value; }
        public static explicit operator TrcMkrShape(int value) { return new TrcMkrShape(value); }
        public static explicit operator int(TrcMkrShape value) { return value._value; }
        public static implicit operator TrcMkrShape(BriroDor.Graph.DrawEngine.MkrShapeType value) { return new TrcMkrShape((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.MkrShapeType(TrcMkrShape value) { return (BriroDor.Graph.DrawEngine.MkrShapeType)value._value; }
        public static explicit operator TrcMkrShape(TallalorTrace.TrcMkrShape value) { return new TrcMkrShape((int)value); }
        public static explicit operator TallalorTrace.TrcMkrShape(TrcMkrShape value) { return (TallalorTrace.TrcMkrShape)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
