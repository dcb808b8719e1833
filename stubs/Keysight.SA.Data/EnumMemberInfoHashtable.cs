// Stand-in for the host platform's data model: EnumMemberInfoHashtable (Keysight.SA.Data), the
// members of an enum parameter keyed by their enum value.
using System.Collections;

namespace Keysight.SA.Data
{
    public class EnumMemberInfoHashtable : Hashtable
    {
        public EnumMemberInfoHashtable() { }

        public EnumMemberInfoHashtable(System.Type enumType) : this(enumType, null) { }

        public EnumMemberInfoHashtable(System.Type enumType, EnumDisplayNameDelegate displayNames)
        {
            // A member's order is its enum value: view lists that start at 1 match their view
            // numbers by it, and those that start at 0 add 1 to it.
            foreach (System.Enum v in System.Enum.GetValues(enumType)) Add(new EnumMemberInfo(v, displayNames != null ? displayNames(v) : v.ToString(), v.ToString(), unchecked((int)System.Convert.ToInt64(v))));
        }

        public void Add(EnumMemberInfo info) { this[info.EnumValue] = info; }
        public void AddMember(EnumMemberInfo info) { Add(info); }
        public void AddMember(System.Enum value) { AddMember(value, true); }
        public void AddMember(System.Enum value, bool enabled) { Add(new EnumMemberInfo(value, value.ToString(), value.ToString(), Count, true, enabled)); }

        public EnumMemberInfo[] GetEnumMemberInfo()
        {
            var list = new System.Collections.Generic.List<EnumMemberInfo>();
            foreach (EnumMemberInfo m in Values) list.Add(m);
            list.Sort((a, b) => a.Order.CompareTo(b.Order));
            return list.ToArray();
        }
        public EnumMemberInfo this[object enumValue]
        {
            get { return (EnumMemberInfo)base[enumValue]; }
            set { base[enumValue] = value; }
        }
    }
}
