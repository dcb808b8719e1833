// Stand-in for the host platform's data model: SymbolResultVector (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SymbolResultVector
    {
        public static int ErrorVectorDB { get; set; }
        public static int PowerVector { get; set; }
    }
}
