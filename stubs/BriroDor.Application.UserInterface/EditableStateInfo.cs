// Stand-in for the host platform's services: EditableStateInfo (BriroDor.Application.UserInterface).
namespace BriroDor.Application.UserInterface
{
    public class EditableStateInfo
    {
    }
}
