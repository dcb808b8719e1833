// Stand-in for the host platform's data model: HarmonicsResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HarmonicsResults
    {
    }
}
