// Stand-in for the host platform's services: CorrectionGroupRestartDepInfo (Common.Proc).
namespace Common.Proc
{
    public class CorrectionGroupRestartDepInfo
    {
    }
}
