// Stand-in for the host platform's VSA engine: TrcStateType (TallalorTrace). The graph controls keep this setting
// as StateType; the value passes between the two by its number.
namespace TallalorTrace
{
    public struct TrcStateType
    {
        private readonly int _value;
        private TrcStateType(int value) { _value = value; }
        public static explicit operator TrcStateType(int value) { return new TrcStateType(value); }
        public static explicit operator int(TrcStateType value) { return value._value; }
        public static implicit operator TrcStateType(Keysight.SA.Data.StateType value) { return new TrcStateType((int)value); }
        public static implicit operator Keysight.SA.Data.StateType(TrcStateType value) { return (Keysight.SA.Data.StateType)value._value; }
        public override string ToString() { return _value.ToString(); }
    }
}
