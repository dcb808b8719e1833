// Stand-in for the host platform's command (SCPI) and UI layer: DisableGroup (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class DisableGroup
    {
        public void Add(object a0) { }
        public bool Disabled { get; set; }
        public DisableGroup(object a0) { }
    }
}
