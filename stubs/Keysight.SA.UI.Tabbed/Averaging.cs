// Stand-in for the host platform's command (SCPI) and UI layer: Averaging (Keysight.SA.UI.Tabbed).
namespace Keysight.SA.UI.Tabbed
{
    public class Averaging
    {
    }
}
