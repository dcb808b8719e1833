// Stand-in for the host platform's services: SAScpiCommand (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SAScpiCommand
    {
    }
}
