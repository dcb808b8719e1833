// Stand-in for the host platform's services: RfHighVaildCenterFrequencyDepInfo (BriroDor.ConsoleBase).
namespace BriroDor.ConsoleBase
{
    public class RfHighVaildCenterFrequencyDepInfo
    {
    }
}
