// Stand-in for the host platform's services: IFPathStateHelpers (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class IFPathStateHelpers
    {
    }
}
