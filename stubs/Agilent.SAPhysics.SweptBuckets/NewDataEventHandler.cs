// Stand-in for the host platform's physics and hardware layer: NewDataEventHandler (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public delegate void NewDataEventHandler(object sender, System.EventArgs e);
}
