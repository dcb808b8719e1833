// Stand-in for the host platform's graphs and drawing engine: TrcYCoord (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as YCoordType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcYCoord
    {
        private readonly int _value;
        private TrcYCoord(int value) { _value = value; }
        public static explicit operator TrcYCoord(int value) { return new TrcYCoord(value); }
        public static explicit operator int(TrcYCoord value) { return value._value; }
        public static implicit operator TrcYCoord(BriroDor.Graph.DrawEngine.YCoordType value) { return new TrcYCoord((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.YCoordType(TrcYCoord value) { return (BriroDor.Graph.DrawEngine.YCoordType)value._value; }
        public static explicit operator TrcYCoord(TallalorTrace.TrcYCoord value) { return new TrcYCoord((int)value); }
        public static explicit operator TallalorTrace.TrcYCoord(TrcYCoord value) { return (TallalorTrace.TrcYCoord)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
