// Stand-in for the host platform's physics and hardware layer: _interfaceDictionary (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class _interfaceDictionary
    {
    }
}
