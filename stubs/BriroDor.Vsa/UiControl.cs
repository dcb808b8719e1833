// Stand-in for the host platform's VSA engine: UiControl (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class UiControl
    {
    }
}
