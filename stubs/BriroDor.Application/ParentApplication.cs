// Stand-in for the host platform's services: ParentApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public class ParentApplication
    {
    }
}
