// Stand-in for the host platform's services: HookFactory (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class HookFactory
    {
        public static object Trigger { get; set; }
    }
}
