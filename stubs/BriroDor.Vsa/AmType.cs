// Stand-in for the host platform's VSA engine: AmType (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    // The kinds of amplitude trace; the code uses them as positions in its per-trace parameter arrays.
    public static class AmType
    {
        public const int PhaseError = 0;
        public const int MagError = 1;
        public const int Evm = 2;
        public const int MER_EVM_QUAD = 3;
    }
}
