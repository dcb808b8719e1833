// Stand-in for the host platform's data model: GeneralAbortAndRestartDepInfo (Common.DR).
namespace Common.DR
{
    public class GeneralAbortAndRestartDepInfo
    {
    }
}
