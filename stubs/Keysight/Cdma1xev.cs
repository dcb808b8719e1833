// Stand-in for the host platform's services: Cdma1xev (Keysight), the 1xEV-DO physical layer subtypes as the
// platform names them. A subtype compares equal to the value of a mode setting (an enum of the measurements)
// of the same number, so that `setting.Value == Subtype.ONE` works on the dynamic value of an enum setting.
namespace Keysight
{
    public class Cdma1xev
    {
        public sealed class Subtype
        {
            public static readonly Subtype ONE = new Subtype(0);
            readonly long _number;
            Subtype(long number) { _number = number; }
            static bool Same(object value, Subtype subtype) =>
                subtype is null ? value is null : value is Subtype other ? other._number == subtype._number
                : value is System.Enum || value is System.IConvertible ? System.Convert.ToInt64(value) == subtype._number : false;
            public static bool operator ==(object value, Subtype subtype) => Same(value, subtype);
            public static bool operator !=(object value, Subtype subtype) => !Same(value, subtype);
            public override bool Equals(object obj) => Same(obj, this);
            public override int GetHashCode() => _number.GetHashCode();
        }
    }
}
