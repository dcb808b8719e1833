// Stand-in for the host platform's services: WLSViewSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public enum WLSViewSelect
    {
        Priview,
    }
}
