// Stand-in for the host platform's data model: HardbopControlLteHandlerWrapper (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class HardbopControlLteHandlerWrapper
    {
    }
}
