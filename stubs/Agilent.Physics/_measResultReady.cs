// Stand-in for the host platform's physics and hardware layer: _measResultReady (Agilent.Physics).
namespace Agilent.Physics
{
    public class _measResultReady
    {
        public static bool Value { get; set; }
    }
}
