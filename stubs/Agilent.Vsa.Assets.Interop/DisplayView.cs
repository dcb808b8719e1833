// Stand-in for the host platform's VSA engine: DisplayView (Agilent.Vsa.Assets.Interop).
namespace Agilent.Vsa.Assets.Interop
{
    public enum DisplayView
    {
        EvmByMod,
        PhaseError,
        MagError,
        CodeDomainErrorPower,
    }
}
