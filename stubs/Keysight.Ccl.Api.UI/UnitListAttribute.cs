// Stand-in for the host platform's command (SCPI) and UI layer: UnitListAttribute (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class UnitListAttribute : System.Attribute
    {
    }
}
