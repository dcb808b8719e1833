// Stand-in for the host platform's data model: _scpiAliasNames (BriroDor.Types).
namespace BriroDor.Types
{
    public class _scpiAliasNames
    {
    }
}
