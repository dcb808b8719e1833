// Stand-in for the host platform's services: HardbopFPGAImageLteControl (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HardbopFPGAImageLteControl
    {
    }
}
