// Stand-in for the host platform's command (SCPI) and UI layer: ModeAppUtil (BriroDor.UI).
namespace BriroDor.UI
{
    public class ModeAppUtil
    {
    }
}
