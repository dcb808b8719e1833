// Stand-in for the host platform's data model: ErrorCategories (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ErrorCategories
    {
    }
}
