// Stand-in for the host platform's data model: SettingKeyString (Keysight.SA.Data), the key of a
// setting in a data dictionary, marked as such; it reads back as the key text.
namespace Keysight.SA.Data
{
    public class SettingKeyString
    {
        private readonly string _key;
        public SettingKeyString(string key) { _key = key; }
        public static explicit operator SettingKeyString(string key) { return new SettingKeyString(key); }
        public static implicit operator string(SettingKeyString key) { return key?._key; }
        public override string ToString() { return _key; }
        public string Key { get { return _key; } }
        public string Name { get { return _key; } }
    }
}
