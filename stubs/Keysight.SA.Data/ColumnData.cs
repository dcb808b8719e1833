// Stand-in for the host platform's data model: ColumnData<T> (Keysight.SA.Data), one column of a
// result table, usable as a list value.
namespace Keysight.SA.Data
{
    public class ColumnData<T> : SAListValue<T>
    {
        public ColumnData(T[] items) : base(items) { }
    }
}
