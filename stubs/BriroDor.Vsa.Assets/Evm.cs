// Stand-in for the host platform's VSA engine: Evm (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public class Evm
    {
        public static object UiDataProviderKey { get; set; }
    }
}
