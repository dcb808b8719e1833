// Stand-in for the host platform's physics and hardware layer: CompleteEventArgs (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public class CompleteEventArgs : System.EventArgs
    {
    }
}
