// Stand-in for the host platform's command (SCPI) and UI layer: ScpiListQuery (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiListQuery
    {
        public delegate void ListNumericSuffixQueryDelegate();
        public delegate void ListQueryDelegate();
    }
}
