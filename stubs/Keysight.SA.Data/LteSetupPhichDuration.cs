// Stand-in for the host platform's data model: LteSetupPhichDuration (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupPhichDuration
    {
    }
}
