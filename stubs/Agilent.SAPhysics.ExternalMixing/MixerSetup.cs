// Stand-in for the host platform's physics and hardware layer: MixerSetup (Agilent.SAPhysics.ExternalMixing).
namespace Agilent.SAPhysics.ExternalMixing
{
    public class MixerSetup
    {
    }
}
