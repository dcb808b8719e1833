// Stand-in for the host platform's VSA engine: TrcAxisCoord (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcAxisCoord
    {
        TRC_ACOORD_LIN_LEFT,
    }
}
