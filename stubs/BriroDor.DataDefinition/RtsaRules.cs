// Stand-in for the host platform's data model: RtsaRules (BriroDor.DataDefinition).
namespace BriroDor.DataDefinition
{
    public class RtsaRules
    {
    }
}
