// Stand-in for the host platform's data model: TriggerHoldoffType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TriggerHoldoffType
    {
    }
}
