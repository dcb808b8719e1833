// Stand-in for the host platform's command (SCPI) and UI layer: _platformDatabase (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class _platformDatabase
    {
        public static bool ContainsKey(string a0) { return default; }
        public static TM SafeGet<TM>(string a0) { return default; }
    }
}
