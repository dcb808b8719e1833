// Stand-in for the host platform's command (SCPI) and UI layer: QueryUIAction (Keysight.Ccl.Api.UI.UIAdapters).
namespace Keysight.Ccl.Api.UI.UIAdapters
{
    public class QueryUIAction
    {
    }
}
