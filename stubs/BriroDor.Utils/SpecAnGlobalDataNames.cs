// Stand-in for the host platform's services: SpecAnGlobalDataNames (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class SpecAnGlobalDataNames
    {
        public static string Span => nameof(Span);
    }
}
