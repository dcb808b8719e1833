// Stand-in for the host platform's command (SCPI) and UI layer: LseqWcdmaModAccBebopHandler (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LseqWcdmaModAccBebopHandler
    {
        public class DemodSyncTypeBs
        {
        }
    }
}
