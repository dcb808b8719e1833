// Stand-in for the host platform's measurement engines and signal processing: PersistOption (BriroDor.MAC),
// the persistence of an engine-side setting; the code assigns it to a setting's save/recall class, so it
// converts to that by number.
namespace BriroDor.MAC
{
    public struct PersistOption : System.IEquatable<PersistOption>
    {
        private readonly int _value;
        private PersistOption(int value) { _value = value; }
        public static readonly PersistOption OnlyReset = new PersistOption(0);
        public static readonly PersistOption SaveAll = new PersistOption(1);
        public static implicit operator Keysight.SA.Data.SaveRecallType(PersistOption value) { return value._value; }
        public bool Equals(PersistOption other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is PersistOption p && Equals(p); }
        public override int GetHashCode() { return _value; }
        public static bool operator ==(PersistOption a, PersistOption b) { return a._value == b._value; }
        public static bool operator !=(PersistOption a, PersistOption b) { return a._value != b._value; }
        public override string ToString() { return _value == 0 ? "OnlyReset" : "SaveAll"; }
    }
}
