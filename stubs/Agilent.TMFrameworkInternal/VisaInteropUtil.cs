// Stand-in for the host platform's services: VisaInteropUtil (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class VisaInteropUtil
    {
        public static bool Failed(object a0) => default;
        public static bool Succeeded(int a0) => default;
    }
}
