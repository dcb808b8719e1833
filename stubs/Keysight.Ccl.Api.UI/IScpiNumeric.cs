// Stand-in for the host platform's command (SCPI) and UI layer: IScpiNumeric (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IScpiNumeric<T> : IScpiSetting
    {
    }
}
