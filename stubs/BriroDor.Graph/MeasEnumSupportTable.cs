// Stand-in for the host platform's graphs and drawing engine: MeasEnumSupportTable (BriroDor.Graph),
// how far a measurement supports each member of an enum; a member not yet set has the table's default level.
using System.Collections.Generic;
using BriroDor.Utils;

namespace BriroDor.Graph
{
    public class MeasEnumSupportTable<T>
    {
        public class Entry
        {
            public MeasEnumSupportLevel SupportLevel { get; set; }
        }

        private readonly Dictionary<T, Entry> _entries = new Dictionary<T, Entry>();
        private readonly MeasEnumSupportLevel _defaultLevel;

        public MeasEnumSupportTable() : this(MeasEnumSupportLevel.FULLY_SUPPORT) { }
        public MeasEnumSupportTable(MeasEnumSupportLevel defaultLevel) { _defaultLevel = defaultLevel; }

        public Entry this[T member]
        {
            get
            {
                Entry entry;
                if (!_entries.TryGetValue(member, out entry)) _entries[member] = entry = new Entry { SupportLevel = _defaultLevel };
                return entry;
            }
        }
    }
}
