// Stand-in for the host platform's data model: EnumMemberInfo (Keysight.SA.Data), one value of an
// enum parameter with its names, order and enable state.
namespace Keysight.SA.Data
{
    public class EnumMemberInfo
    {
        public EnumMemberInfo(object enumValue, string displayName, string scpiName, int order = 0, bool is64Bit = true, bool valid = true)
        {
            EnumValue = enumValue; DisplayName = displayName; ScpiName = scpiName; Order = order;
            Is64Bit = is64Bit;
            Enabled = DefaultEnableState = valid;
        }
        public EnumMemberInfo(object enumValue, string displayName, EnumDisplayNameDelegate displayNameGetter, string scpiName, int order, bool is64Bit, bool valid)
            : this(enumValue, displayName, scpiName, order, is64Bit, valid) { DisplayNameGetMethod = displayNameGetter; }

        public object EnumValue { get; }
        public string DisplayName { get; set; }
        public EnumDisplayNameDelegate DisplayNameGetMethod { get; set; }
        public string ScpiName { get; set; }
        public int Order { get; set; }
        public bool Is64Bit { get; set; }
        public bool Enabled { get; set; }
        public bool DefaultEnableState { get; set; }
        public bool CustomerVisible { get; set; } = true;
        public string DisabledErrorMessage { get; set; }
    }
}
