// Stand-in for the host platform's data model: ComUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ComUtil
    {
        public class Context
        {
        }
    }
}
