// Stand-in for the host platform's graphs and drawing engine: TrcGridType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as GridDrawType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcGridType
    {
        private readonly int _value;
        private TrcGridType(int value) { _value = value; }
        public static explicit operator TrcGridType(int value) { return new TrcGridType(value); }
        public static explicit operator int(TrcGridType value) { return value._value; }
        public static implicit operator TrcGridType(AgtVsaCalc.GridDrawType value) { return new TrcGridType((int)value); }
        public static implicit operator AgtVsaCalc.GridDrawType(TrcGridType value) { return (AgtVsaCalc.GridDrawType)value._value; }
        public static explicit operator TrcGridType(TallalorTrace.TrcGridType value) { return new TrcGridType((int)value); }
        public static explicit operator TallalorTrace.TrcGridType(TrcGridType value) { return (TallalorTrace.TrcGridType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
