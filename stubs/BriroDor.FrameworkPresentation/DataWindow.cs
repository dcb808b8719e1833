// Stand-in for the host platform's services: DataWindow (BriroDor.FrameworkPresentation).
namespace BriroDor.FrameworkPresentation
{
    public class DataWindow
    {
    }
}
