// Stand-in for the host platform's data model: Members (BriroDor.Types).
namespace BriroDor.Types
{
    public class Members
    {
        public static void Add(object p0) { }
    }
}
