// Stand-in for the host platform's data model: WimaxOfdmaPredefBW05 (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WimaxOfdmaPredefBW05
    {
    }
}
