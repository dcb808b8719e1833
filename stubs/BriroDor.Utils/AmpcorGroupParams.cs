// Stand-in for the host platform's services: AmpcorGroupParams (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AmpcorGroupParams
    {
    }
}
