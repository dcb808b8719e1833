// Stand-in for the host platform's command (SCPI) and UI layer: IScpiSetting (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // A setting that a SCPI parameter or a UI action reads and writes.
    public interface IScpiSetting
    {
        object ObjectValue { get; set; }
    }
}
