// Stand-in for the host platform's data model: eScsRecallValue (BriroDor.Data).
namespace BriroDor.Data
{
    public enum eScsRecallValue
    {
        ArmComparable,
        RecallIdentical,
    }
}
