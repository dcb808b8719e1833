// Stand-in for the host platform's services: ApplicationBaseEx (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationBaseEx
    {
        public object GetLeasedMeasurement(string a0, string a1) => default;
    }
}
