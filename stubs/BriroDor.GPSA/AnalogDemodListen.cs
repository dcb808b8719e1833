// Stand-in for the host platform's services: AnalogDemodListen (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class AnalogDemodListen
    {
    }
}
