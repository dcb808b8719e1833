// Stand-in for the host platform's command (SCPI) and UI layer: LimitTestType (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum LimitTestType
    {
        LimitTypeTabular,
    }
}
