// Stand-in for the host platform's command (SCPI) and UI layer: CommandUIAction (Keysight.Ccl.Api.UI.UIAdapters).
namespace Keysight.Ccl.Api.UI.UIAdapters
{
    public class CommandUIAction
    {
    }
}
