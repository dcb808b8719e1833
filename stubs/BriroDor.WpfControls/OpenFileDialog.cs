// Stand-in for the host platform's services: OpenFileDialog (BriroDor.WpfControls).
namespace BriroDor.WpfControls
{
    public class OpenFileDialog
    {
    }
}
