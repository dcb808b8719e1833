// Stand-in for the host platform's data model: SANumericUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SANumericUIAdapter
    {
    }
}
