// Stand-in for the host platform's physics and hardware layer: m_dirtyMarker (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class m_dirtyMarker
    {
        public static bool Value { get; set; }
    }
}
