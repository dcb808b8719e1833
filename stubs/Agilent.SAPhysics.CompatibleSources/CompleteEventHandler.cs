// Stand-in for the host platform's physics and hardware layer: CompleteEventHandler (Agilent.SAPhysics.CompatibleSources).
namespace Agilent.SAPhysics.CompatibleSources
{
    public delegate void CompleteEventHandler(object sender, System.EventArgs e);
}
