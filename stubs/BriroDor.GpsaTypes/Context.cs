// Stand-in for the host platform's services: Context (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class Context
    {
        public Context() { }
    }
}
