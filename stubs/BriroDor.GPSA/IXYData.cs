// Stand-in for the host platform's services: IXYData (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class IXYData
    {
    }
}
