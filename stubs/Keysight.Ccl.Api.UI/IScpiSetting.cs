// Stand-in for the host platform's command (SCPI) and UI layer: IScpiSetting (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IScpiSetting
    {
    }
}
