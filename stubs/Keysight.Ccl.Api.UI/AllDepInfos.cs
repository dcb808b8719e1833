// Stand-in for the host platform's command (SCPI) and UI layer: AllDepInfos (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class AllDepInfos
    {
        public enum ResolveStartMode
        {
            None,
            ValueChange,
        }
    }
}
