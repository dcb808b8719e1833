// Stand-in for the host platform's services: XYList (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class XYList
    {
    }
}
