// Stand-in for the host platform's services: MeasCoreDAClient (BriroDor).
namespace BriroDor
{
    public class MeasCoreDAClient
    {
    }
}
