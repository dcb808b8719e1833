// Stand-in for the host platform's data model: MonitorSpectrumViewMenu (BriroDor.Types).
namespace BriroDor.Types
{
    public class MonitorSpectrumViewMenu
    {
    }
}
