// Stand-in for the host platform's data model: PeriodTrigSyncSource (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PeriodTrigSyncSource
    {
    }
}
