// Stand-in for the host platform's data model: VisaException (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class VisaException : System.Exception
    {
    }
}
