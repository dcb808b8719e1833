// Stand-in for the host platform's command (SCPI) and UI layer: LseqWcdmaModAccBebopHandler (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LseqWcdmaModAccBebopHandler
    {
        // The channel a base-station signal is synchronised on.
        public enum DemodSyncTypeBs
        {
            SyncTypeCpich,
            SyncTypeCpicCode7,
            SyncTypeScrhRaw,
            SyncTypeScrhRotate,
            SyncTypeSccpchCpich,
            SyncTypeDwpchSpch,
            SyncTypePichPagingCch,
            SyncTypeHsdpsch,
        }
    }
}
