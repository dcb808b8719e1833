// Stand-in for the host platform's graphs and drawing engine: Themes (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class Themes
    {
        public const string Cobalt = "Cobalt";
    }
}
