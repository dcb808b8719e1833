// Stand-in for the host platform's command (SCPI) and UI layer: INumericQuantizationProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface INumericQuantizationProvider
    {
    }
    public interface INumericQuantizationProvider<T>
    {
    }
}
