// Stand-in for the host platform's services: SaveRecallObjectType (BriroDor.Application).
namespace BriroDor.Application
{
    public enum SaveRecallObjectType
    {
        Data,
        None,
        Preferences,
        TestResult,
    }
}
