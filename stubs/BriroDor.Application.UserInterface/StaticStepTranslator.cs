// Stand-in for the host platform's services: StaticStepTranslator (BriroDor.Application.UserInterface).
namespace BriroDor.Application.UserInterface
{
    public class StaticStepTranslator
    {
    }
}
