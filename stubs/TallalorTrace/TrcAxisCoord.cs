// Stand-in for the host platform's VSA engine: TrcAxisCoord (TallalorTrace).
namespace TallalorTrace
{
    public class TrcAxisCoord
    {
    }
}
