// Stand-in for the host platform's data model: EnumMemberInfoHashtable (Keysight.SA.Data), the
// members of an enum parameter keyed by their enum value.
using System.Collections;

namespace Keysight.SA.Data
{
    public class EnumMemberInfoHashtable : Hashtable
    {
        public EnumMemberInfoHashtable() { }

        public EnumMemberInfoHashtable(System.Type enumType)
        {
            int order = 0;
            foreach (var v in System.Enum.GetValues(enumType)) Add(new EnumMemberInfo(v, v.ToString(), v.ToString(), order++));
        }

        public void Add(EnumMemberInfo info) { this[info.EnumValue] = info; }
        public void AddMember(EnumMemberInfo info) { Add(info); }
        public EnumMemberInfo this[object enumValue]
        {
            get { return (EnumMemberInfo)base[enumValue]; }
            set { base[enumValue] = value; }
        }
    }
}
