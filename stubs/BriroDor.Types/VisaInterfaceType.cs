// Stand-in for the host platform's data model: VisaInterfaceType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum VisaInterfaceType
    {
        None,
        USB,
        Swept,
    }
}
