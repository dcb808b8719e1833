// Stand-in for the host platform's command (SCPI) and UI layer: IScpiListValue (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IScpiListValue
    {
        int Length { get; }
    }
}
