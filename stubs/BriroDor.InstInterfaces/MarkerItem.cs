// Stand-in for the host platform's data model: MarkerItem (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MarkerItem
    {
    }
}
