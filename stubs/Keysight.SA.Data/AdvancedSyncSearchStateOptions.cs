// Stand-in for the host platform's data model: AdvancedSyncSearchStateOptions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AdvancedSyncSearchStateOptions
    {
        Off,
        On,
    }
}
