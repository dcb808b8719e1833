// Stand-in for the host platform's command (SCPI) and UI layer: Internal (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class Internal
    {
        // The platform's licence record; nothing here grants one.
        public class License
        {
        }
    }
}
