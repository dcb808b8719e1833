// Stand-in for the host platform's data model: FetchResultNameStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class FetchResultNameStrings
    {
        public const string Results = "Results";
    }
}
