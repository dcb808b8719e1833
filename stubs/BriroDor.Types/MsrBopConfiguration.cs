// Stand-in for the host platform's data model: MsrBopConfiguration (BriroDor.Types).
namespace BriroDor.Types
{
    public struct MsrBopConfiguration
    {
    }
}
