// Stand-in for the host platform's physics and hardware layer: UIFrequencyDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class UIFrequencyDepInfo
    {
        public UIFrequencyDepInfo(object p0, object p1) { }
        public UIFrequencyDepInfo() { }
    }
}
