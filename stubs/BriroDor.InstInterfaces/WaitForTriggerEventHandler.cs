// Stand-in for the host platform's data model: WaitForTriggerEventHandler (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public delegate void WaitForTriggerEventHandler(object sender, System.EventArgs e);
}
