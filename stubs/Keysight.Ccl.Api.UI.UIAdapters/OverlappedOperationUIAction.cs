// Stand-in for the host platform's command (SCPI) and UI layer: OverlappedOperationUIAction (Keysight.Ccl.Api.UI.UIAdapters).
namespace Keysight.Ccl.Api.UI.UIAdapters
{
    public class OverlappedOperationUIAction
    {
    }
}
