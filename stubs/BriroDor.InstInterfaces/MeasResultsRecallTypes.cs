// Stand-in for the host platform's data model: MeasResultsRecallTypes (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum MeasResultsRecallTypes
    {
        State,
    }
}
