// Stand-in for the host platform's services: LteUtilities (Agilent.Local.Common.RuntimeCheck).
namespace Agilent.Local.Common.RuntimeCheck
{
    public class LteUtilities
    {
    }
}
