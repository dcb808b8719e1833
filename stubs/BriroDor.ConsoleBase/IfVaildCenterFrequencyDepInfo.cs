// Stand-in for the host platform's services: IfVaildCenterFrequencyDepInfo (BriroDor.ConsoleBase).
namespace BriroDor.ConsoleBase
{
    public class IfVaildCenterFrequencyDepInfo
    {
    }
}
