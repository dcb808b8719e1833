// Stand-in for the host platform's command (SCPI) and UI layer: LimitControlMode (Keysight.Ccl.Api.Utils).
namespace Keysight.Ccl.Api.Utils
{
    public enum LimitControlMode
    {
        None,
        Fixed,
        Relative,
    }
}
