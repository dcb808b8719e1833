// Stand-in for the host platform's services: PhNoiseOpt (BriroDor.SSA.Preset).
namespace BriroDor.SSA.Preset
{
    public enum PhNoiseOpt
    {
        On = 2,
    }
}
