// Stand-in for the host platform's data model: BaseCompleteEventHandler (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public delegate void BaseCompleteEventHandler(object sender, System.EventArgs e);
}
