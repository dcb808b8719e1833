// Stand-in for the host platform's data model: ListPowerEntry (Keysight.SA.Data.CdfExtensions).
namespace Keysight.SA.Data.CdfExtensions
{
    public class ListPowerEntry
    {
    }
}
