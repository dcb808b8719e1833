// Stand-in for the host platform's data model: WimaxOfdmaPredefWibro (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WimaxOfdmaPredefWibro
    {
    }
}
