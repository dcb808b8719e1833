// Stand-in for the host platform's data model: RecalledEventArgs (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class RecalledEventArgs : System.EventArgs
    {
    }
}
