// Stand-in for the host platform's services: ApplicationBaseEx (BriroDor.Application), the application of a
// mode whose measurements lease the measurements of other modes' applications.
namespace BriroDor.Application
{
    public class ApplicationBaseEx : ApplicationBase
    {
        public object GetLeasedMeasurement(string appName, string measName) => default;
    }
}
