// Stand-in for the host platform's data model: SaveTypes (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum SaveTypes
    {
        Distlist,
        None,
    }
}
