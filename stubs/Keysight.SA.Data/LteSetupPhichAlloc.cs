// Stand-in for the host platform's data model: LteSetupPhichAlloc (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupPhichAlloc
    {
    }
}
