// Stand-in for the host platform's data model: UiType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum UiType
    {
    }
}
