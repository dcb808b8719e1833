// Stand-in for the host platform's data model: CompatibleSourcesRequestType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CompatibleSourcesRequestType
    {
        On,
    }
}
