// Stand-in for the host platform's services: ApplicationStatusNumber (BriroDor.GPSA.UI).
namespace BriroDor.GPSA.UI
{
    public class ApplicationStatusNumber
    {
    }
}
