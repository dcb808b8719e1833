// Stand-in for the host platform's physics and hardware layer: ExternalSignalInput (Agilent.Physics).
namespace Agilent.Physics
{
    public class ExternalSignalInput
    {
    }
}
