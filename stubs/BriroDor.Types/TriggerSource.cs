// Stand-in for the host platform's data model: TriggerSource (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TriggerSource
    {
    }
}
