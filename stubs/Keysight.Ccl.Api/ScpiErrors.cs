// Stand-in for the host platform's command (SCPI) and UI layer: ScpiErrors (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public enum ScpiErrors
    {
        SEa_HardwareConfigurationError,
    }
}
