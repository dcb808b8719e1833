// Stand-in for the host platform's command (SCPI) and UI layer: _saveOption (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum _saveOption
    {
        AllTrace,
    }
}
