// Stand-in for the host platform's physics and hardware layer: ScpiNodeName (BriroDor.Instrument.Interfaces), the
// paths of the platform's common SCPI nodes.
namespace BriroDor.Instrument.Interfaces
{
    public class ScpiNodeName
    {
        public const string CALCulatePulse = ":CALCulate:PULSe";
    }
}
