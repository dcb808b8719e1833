// Stand-in for the host platform's physics and hardware layer: _interfaceDictionary (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class _interfaceDictionary
    {
        public static void Add(global::System.Type a0, object a1) { }
    }
}
