// Stand-in for the host platform's services: SAUI (BriroDor).
namespace BriroDor
{
    public class SAUI
    {
    }
}
