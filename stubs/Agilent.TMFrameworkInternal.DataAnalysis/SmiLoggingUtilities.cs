// Stand-in for the host platform's services: SmiLoggingUtilities (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class SmiLoggingUtilities
    {
    }
}
