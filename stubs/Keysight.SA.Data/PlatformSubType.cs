// Stand-in for the host platform's data model: PlatformSubType (Keysight.SA.Data), the platform's 1xEV-DO
// subtypes beyond the mode's own. A subtype compares equal to itself and to an enum value of a setting of
// the same name, so that `setting.Value != PlatformSubType.DoMoBs` works on the dynamic value of an enum
// setting whose members do not include it.
namespace Keysight.SA.Data
{
    public sealed class PlatformSubType
    {
        public static readonly PlatformSubType DoMoBs = new PlatformSubType(nameof(DoMoBs));
        readonly string _name;
        PlatformSubType(string name) { _name = name; }
        static bool Same(object value, PlatformSubType subtype) =>
            ReferenceEquals(value, subtype) || (value is System.Enum && subtype is object && value.ToString() == subtype._name);
        public static bool operator ==(object value, PlatformSubType subtype) => Same(value, subtype);
        public static bool operator !=(object value, PlatformSubType subtype) => !Same(value, subtype);
        public override bool Equals(object obj) => Same(obj, this);
        public override int GetHashCode() => _name.GetHashCode();
        public override string ToString() => _name;
    }
}
