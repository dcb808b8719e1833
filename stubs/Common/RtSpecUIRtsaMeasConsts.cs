// Stand-in for the host platform's services: RtSpecUIRtsaMeasConsts (Common).
namespace Common
{
    public class RtSpecUIRtsaMeasConsts
    {
        // The result view a coupled trace marker position is taken from.
        public enum MarkerSource { Spectrogram, Powergram }
    }
}
