// Stand-in for the host platform's command (SCPI) and UI layer: DataKey (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class DataKey
    {
    }
}
