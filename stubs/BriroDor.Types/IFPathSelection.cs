// Stand-in for the host platform's data model: IFPathSelection (BriroDor.Types).
namespace BriroDor.Types
{
    public enum IFPathSelection
    {
    }
}
