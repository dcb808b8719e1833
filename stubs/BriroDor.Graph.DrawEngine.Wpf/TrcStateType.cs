// Stand-in for the host platform's graphs and drawing engine: TrcStateType (BriroDor.Graph.DrawEngine.Wpf). The graph controls keep this setting
// as StateType; the value passes between the two by its number.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public struct TrcStateType
    {
        private readonly int _value;
        private TrcStateType(int value) { _value = value; }
        public static explicit operator TrcStateType(int value) { return new TrcStateType(value); }
        public static explicit operator int(TrcStateType value) { return value._value; }
        public static implicit operator TrcStateType(Keysight.SA.Data.StateType value) { return new TrcStateType((int)value); }
        public static implicit operator Keysight.SA.Data.StateType(TrcStateType value) { return (Keysight.SA.Data.StateType)value._value; }
        public static explicit operator TrcStateType(TallalorTrace.TrcStateType value) { return new TrcStateType((int)value); }
        public static explicit operator TallalorTrace.TrcStateType(TrcStateType value) { return (TallalorTrace.TrcStateType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
