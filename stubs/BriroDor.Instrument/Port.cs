// Stand-in for the host platform's physics and hardware layer: Port (BriroDor.Instrument).
namespace BriroDor.Instrument
{
    public class Port
    {
    }
}
