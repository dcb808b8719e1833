// Stand-in for the host platform's services: ULib (BriroDor.Licensing).
namespace BriroDor.Licensing
{
    public class ULib
    {
    }
}
