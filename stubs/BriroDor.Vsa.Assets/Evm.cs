// Stand-in for the host platform's VSA engine: Evm (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public class Evm
    {
        // The keys under which the EVM engine hands out its UI data providers.
        public enum UiDataProviderKey
        {
            PucchAllocGetter,
            PuschAllocGetter,
            PdschAllocGetter,
            PuschNBIoTAllocGetter,
            PdschNBIoTAllocGetter,
        }
    }
}
