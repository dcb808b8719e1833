// Stand-in for the host platform's services: RecallDataKind (Keysight.MCL.VSA.Utilities).
namespace Keysight.MCL.VSA.Utilities
{
    public enum RecallDataKind
    {
    }
}
