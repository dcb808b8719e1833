// Stand-in for the host platform's services: SaveRecallDirections (BriroDor.Framework.MarkerControl.UI).
namespace BriroDor.Framework.MarkerControl.UI
{
    public enum SaveRecallDirections
    {
        InAppOnly,
        InDisabled,
        InEnabled,
        OutAppOnly,
        OutEnabled,
    }
}
