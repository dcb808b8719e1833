// Stand-in for the host platform's data model: UIAdapters (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class UIAdapters
    {
        public class CommandUIAction
        {
        }
        public class QueryUIAction
        {
        }
    }
}
