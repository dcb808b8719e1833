// Stand-in for the host platform's data model: LteDefinitions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteDefinitions
    {
    }
}
