// Stand-in for the host platform's data model: IFPathMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum IFPathMode
    {
    }
}
