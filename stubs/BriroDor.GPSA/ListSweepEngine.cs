// Stand-in for the host platform's services: ListSweepEngine (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class ListSweepEngine
    {
        public class InputParam
        {
        }
        public class ListPreselectorCenterEventArgs : System.EventArgs
        {
        }
    }
}
