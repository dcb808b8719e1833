// Stand-in for the host platform's data model: SAQuantityUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SAQuantityUIAdapter
    {
    }
}
