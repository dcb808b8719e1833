// Stand-in for the host platform's data model: LGlobalConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class LGlobalConstants
    {
        public enum LteBerKernelSelect { EnableEVM = 8 }
    }
}
