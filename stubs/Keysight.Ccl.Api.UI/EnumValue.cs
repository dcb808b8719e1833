// Stand-in for the host platform's command (SCPI) and UI layer: EnumValue (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // An enum member as a value that compares with the value of an enum setting.
    public class EnumValue<T>
    {
        public EnumValue(T value) { Value = value; }
        public T Value { get; }

        public static explicit operator EnumValue<T>(T value) { return new EnumValue<T>(value); }
        public static bool operator ==(Enum left, EnumValue<T> right) { return !ReferenceEquals(right, null) && Equals(left, right.Value); }
        public static bool operator !=(Enum left, EnumValue<T> right) { return !(left == right); }
        public override bool Equals(object obj) { return obj is EnumValue<T> other ? Equals(Value, other.Value) : Equals(Value, obj); }
        public override int GetHashCode() { return Value?.GetHashCode() ?? 0; }
    }
}
