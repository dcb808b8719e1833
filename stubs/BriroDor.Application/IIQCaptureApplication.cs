// Stand-in for the host platform's services: IIQCaptureApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public class IIQCaptureApplication
    {
    }
}
