// Stand-in for the host platform's data model: MultiportAdapterInputPort (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MultiportAdapterInputPort
    {
    }
}
