// Stand-in for the host platform's services: InitImmediateComponent (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class InitImmediateComponent
    {
    }
}
