// Stand-in for the host platform's physics and hardware layer: HWCapability (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class HWCapability
    {
        public class HWCapabilityRequest
        {
            public void PreviewSettings() { }
        }
    }
}
