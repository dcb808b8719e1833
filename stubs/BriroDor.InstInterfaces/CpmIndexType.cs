// Stand-in for the host platform's data model: CpmIndexType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum CpmIndexType
    {
        Idx1,
    }
}
