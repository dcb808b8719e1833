// Stand-in for the host platform's VSA engine: ConstelAlphaMode (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum ConstelAlphaMode
    {
    }
}
