// Stand-in for the host platform's services: ExtConstants (BriroDor.Application.Extensibility).
namespace BriroDor.Application.Extensibility
{
    public class ExtConstants
    {
    }
}
