// Stand-in for the host platform's command (SCPI) and UI layer: IScpiBoolean (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IScpiBoolean : IScpiSetting
    {
    }
}
