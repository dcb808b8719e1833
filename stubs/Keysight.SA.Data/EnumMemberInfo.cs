// Stand-in for the host platform's data model: EnumMemberInfo (Keysight.SA.Data), one value of an
// enum parameter with its names, order and enable state.
namespace Keysight.SA.Data
{
    /// <summary>
    /// Holds one enum value's display name, SCPI name, order and enable state; when a display-name
    /// delegate is set it replaces the stored name, and EnabledChanged fires only when Enabled
    /// actually changes.
    /// </summary>
    public class EnumMemberInfo
    {
        // Callers name the enable state valid, enable or enabled; the member is enabled when none is false.
        public EnumMemberInfo(object enumValue, string displayName, string scpiName, int order = 0, bool is64Bit = true, bool valid = true, bool enable = true, bool enabled = true, bool alwaysCreateParam = false)
        {
            EnumValue = enumValue; DisplayName = displayName; ScpiName = scpiName; Order = order;
            Is64Bit = is64Bit;
            Enabled = DefaultEnableState = valid && enable && enabled;
        }
        public EnumMemberInfo(object enumValue, string displayName, string scpiName, bool is64Bit, bool valid = true)
            : this(enumValue, displayName, scpiName, 0, is64Bit, valid) { }
        public EnumMemberInfo(object enumValue, string displayName, EnumDisplayNameDelegate displayNameGetter, string scpiName, int order = 0, bool is64Bit = true, bool valid = true)
            : this(enumValue, displayName, scpiName, order, is64Bit, valid) { DisplayNameGetMethod = displayNameGetter; }
        public EnumMemberInfo(object enumValue, string displayName, EnumDisplayNameDelegate displayNameGetter, string scpiName, bool is64Bit, bool valid = true)
            : this(enumValue, displayName, displayNameGetter, scpiName, 0, is64Bit, valid) { }

        public object EnumValue { get; }
        public string DisplayName { get { return DisplayNameGetMethod != null ? DisplayNameGetMethod(EnumValue as System.Enum) : _displayName; } set { _displayName = value; } }
        private string _displayName;
        public EnumDisplayNameDelegate DisplayNameGetMethod { get; set; }
        public string ScpiName { get; set; }
        public int Order { get; set; }
        public bool Is64Bit { get; set; }
        public bool Enabled { get { return _enabled; } set { if (_enabled == value) return; _enabled = value; EnabledChanged?.Invoke(this, System.EventArgs.Empty); } }
        private bool _enabled;
        public event System.EventHandler EnabledChanged;
        public bool DefaultEnableState { get; set; }
        public bool CustomerVisible { get; set; } = true;
        public string DisabledErrorMessage { get; set; }
        public global::Keysight.Ccl.Api.ScpiStatusNumber DisabledErrorNumber { get; set; }
    }
}
