// Stand-in for the host platform's VSA engine: TrcYCoord (TallalorTrace). The graph controls keep this setting
// as YCoordType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcYCoord
    {
        private readonly int _value;
        private TrcYCoord(int value) { _value = value; }
        public static explicit operator TrcYCoord(int value) { return new TrcYCoord(value); }
        public static explicit operator int(TrcYCoord value) { return value._value; }
        public static implicit operator TrcYCoord(BriroDor.Graph.DrawEngine.YCoordType value) { return new TrcYCoord((int)value); }
        public static implicit operator BriroDor.Graph.DrawEngine.YCoordType(TrcYCoord value) { return (BriroDor.Graph.DrawEngine.YCoordType)value._value; }
        public static implicit operator Keysight.SA.Data.AgtTrace.TrcYCoord(TrcYCoord value) { return (Keysight.SA.Data.AgtTrace.TrcYCoord)value._value; }
        public static bool operator ==(TrcYCoord a, TrcYCoord b) { return a._value == b._value; }
        public static bool operator !=(TrcYCoord a, TrcYCoord b) { return a._value != b._value; }
        public override bool Equals(object obj) { return obj is TrcYCoord other && other._value == _value; }
        public override int GetHashCode() { return _value; }
        public override string ToString() { return _value.ToString(); }
    }
}
