// Stand-in for the host platform's VSA engine: AmType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum AmType
    {
        PhaseError,
        MagError,
        Evm,
        MER_EVM_QUAD,
    }
}
