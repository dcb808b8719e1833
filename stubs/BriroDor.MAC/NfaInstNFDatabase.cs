// Stand-in for the host platform's measurement engines and signal processing: NfaInstNFDatabase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class NfaInstNFDatabase
    {
    }
}
