// Stand-in for the host platform's services: ModulationTypeUsedWcdma (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class ModulationTypeUsedWcdma
    {
        public static int QPSK { get; set; }
    }
}
