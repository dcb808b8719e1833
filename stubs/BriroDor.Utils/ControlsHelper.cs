// Stand-in for the host platform's services: ControlsHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ControlsHelper
    {
    }
}
