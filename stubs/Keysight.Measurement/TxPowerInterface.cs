// Stand-in for the host platform's services: TxPowerInterface (Keysight.Measurement).
namespace Keysight.Measurement
{
    public class TxPowerInterface
    {
    }
}
