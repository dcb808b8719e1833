// Stand-in for the host platform's services: ListInfo (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ListInfo
    {
        public class ListSweepInfo
        {
        }
    }
}
