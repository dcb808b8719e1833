// Stand-in for the host platform's services: OrfsResultSections (Keysight.SA.FWCfw.UI).
namespace Keysight.SA.FWCfw.UI
{
    public class OrfsResultSections
    {
    }
}
