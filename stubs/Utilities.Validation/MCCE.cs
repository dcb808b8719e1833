// Stand-in for the host platform's services: MCCE (Utilities.Validation).
namespace Utilities.Validation
{
    public class MCCE
    {
    }
}
