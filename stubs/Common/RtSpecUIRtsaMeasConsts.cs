// Stand-in for the host platform's services: RtSpecUIRtsaMeasConsts (Common).
namespace Common
{
    public class RtSpecUIRtsaMeasConsts
    {
        public const string MarkerSource = "MarkerSource";
    }
}
