// Stand-in for the host platform's data model: MeasRecallType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MeasRecallType
    {
        Measurement,
        TriggerDialog,
    }
}
