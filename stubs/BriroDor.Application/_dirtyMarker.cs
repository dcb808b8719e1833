// Stand-in for the host platform's services: _dirtyMarker (BriroDor.Application).
namespace BriroDor.Application
{
    public class _dirtyMarker
    {
        public static bool Value { get; set; }
    }
}
