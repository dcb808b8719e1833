// Stand-in for the host platform's data model: MeasReadFetchScpiResultIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MeasReadFetchScpiResultIndex
    {
    }
}
