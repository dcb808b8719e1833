// Stand-in for the host platform's physics and hardware layer: LISNTransceiverMode (Agilent.Physics).
namespace Agilent.Physics
{
    public class LISNTransceiverMode
    {
    }
}
