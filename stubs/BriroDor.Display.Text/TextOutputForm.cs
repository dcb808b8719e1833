// Stand-in for the host platform's services: TextOutputForm (BriroDor.Display.Text).
namespace BriroDor.Display.Text
{
    public class TextOutputForm
    {
    }
}
