// Stand-in for the host platform's services: OActiveIDModeIndex (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class OActiveIDModeIndex
    {
    }
}
