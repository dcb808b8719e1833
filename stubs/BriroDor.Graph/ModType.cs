// Stand-in for the host platform's graphs and drawing engine: ModType (BriroDor.Graph), a pulse's modulation type.
namespace BriroDor.Graph
{
    public enum ModType
    {
    }
}
