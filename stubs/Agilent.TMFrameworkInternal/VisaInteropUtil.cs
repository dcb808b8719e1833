// Stand-in for the host platform's services: VisaInteropUtil (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class VisaInteropUtil
    {
        public static bool Failed(object status) => default;
        public static bool Succeeded(int status) => default;
    }
}
