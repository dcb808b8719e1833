// Stand-in for the host platform's command (SCPI) and UI layer: IScpiEnum (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IScpiEnum : IScpiSetting
    {
    }
}
