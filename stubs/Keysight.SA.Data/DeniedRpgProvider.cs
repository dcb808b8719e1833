// Stand-in for the host platform's data model: DeniedRpgProvider (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DeniedRpgProvider
    {
    }
}
