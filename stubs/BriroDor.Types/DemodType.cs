// Stand-in for the host platform's data model: DemodType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DemodType
    {
    }
}
