// Stand-in for the host platform's data model: IFPathBwcc (BriroDor.Types).
namespace BriroDor.Types
{
    public enum IFPathBwcc
    {
        Max,
        Custom,
        MIN,
    }
}
