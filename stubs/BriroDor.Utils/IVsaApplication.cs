// Stand-in for the host platform's services: IVsaApplication (BriroDor.Utils).
namespace BriroDor.Utils
{
    public interface IVsaApplication
    {
    }
}
