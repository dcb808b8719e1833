// Stand-in for the host platform's data model: SymbolResultVector (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SymbolResultVector
    {
    }
}
