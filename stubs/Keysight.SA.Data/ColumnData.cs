// Stand-in for the host platform's data model: ColumnData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ColumnData<T>
    {
    }
}
