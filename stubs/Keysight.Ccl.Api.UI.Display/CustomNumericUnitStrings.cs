// Stand-in for the host platform's command (SCPI) and UI layer: CustomNumericUnitStrings (Keysight.Ccl.Api.UI.Display).
namespace Keysight.Ccl.Api.UI.Display
{
    public class CustomNumericUnitStrings
    {
    }
}
