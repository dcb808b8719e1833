// Stand-in for the host platform's data model: AbortCompleteEventHandler (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public delegate void AbortCompleteEventHandler(object sender, System.EventArgs e);
}
