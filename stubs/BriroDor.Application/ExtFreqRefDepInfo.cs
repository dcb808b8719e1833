// Stand-in for the host platform's services: ExtFreqRefDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class ExtFreqRefDepInfo
    {
    }
}
