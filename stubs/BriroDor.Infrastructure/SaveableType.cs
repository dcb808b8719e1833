// Stand-in for the host platform's services: SaveableType (BriroDor.Infrastructure).
namespace BriroDor.Infrastructure
{
    public enum SaveableType
    {
        MeasOnly,
        Mode,
    }
}
