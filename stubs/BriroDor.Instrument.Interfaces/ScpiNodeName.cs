// Stand-in for the host platform's physics and hardware layer: ScpiNodeName (BriroDor.Instrument.Interfaces).
namespace BriroDor.Instrument.Interfaces
{
    public class ScpiNodeName
    {
        public static string CALCulatePulse { get; set; }
    }
}
