// Stand-in for the host platform's command (SCPI) and UI layer: DecimalNumericParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class DecimalNumericParameter
    {
    }
    public class DecimalNumericParameter<T>
    {
    }
}
