// Stand-in for the host platform's measurement engines and signal processing: IFGainEnums (BriroDor.MAC).
namespace BriroDor.MAC
{
    public static class IFGainEnums
    {
    }
}
