// Stand-in for the host platform's graphs and drawing engine: TrcXCoord (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as XCoordType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcXCoord
    {
        private readonly int _value;
        private TrcXCoord(int value) { _value = value; }
        public static explicit operator TrcXCoord(int value) { return new TrcXCoord(value); }
        public static explicit operator int(TrcXCoord value) { return value._value; }
        public static implicit operator TrcXCoord(Keysight.SA.Data.XCoordType value) { return new TrcXCoord((int)value); }
        public static implicit operator Keysight.SA.Data.XCoordType(TrcXCoord value) { return (Keysight.SA.Data.XCoordType)value._value; }
        public static explicit operator TrcXCoord(TallalorTrace.TrcXCoord value) { return new TrcXCoord((int)value); }
        public static explicit operator TallalorTrace.TrcXCoord(TrcXCoord value) { return (TallalorTrace.TrcXCoord)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
