// Stand-in for the host platform's data model: PkSortType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PkSortType
    {
    }
}
