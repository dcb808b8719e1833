// Stand-in for the host platform's data model: DDemodMeasUtils (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DDemodMeasUtils
    {
    }
}
