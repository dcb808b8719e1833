// Stand-in for the host platform's data model: LGlobalConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class LGlobalConstants
    {
        public const string LteBerKernelSelect = "LteBerKernelSelect";
    }
}
