// Stand-in for the host platform's command (SCPI) and UI layer: YesNoAuto_Values (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum YesNoAuto_Values
    {
        Auto,
    }
}
