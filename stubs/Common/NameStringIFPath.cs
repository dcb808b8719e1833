// Stand-in for the host platform's services: NameStringIFPath (Common).
namespace Common
{
    public class NameStringIFPath
    {
    }
}
