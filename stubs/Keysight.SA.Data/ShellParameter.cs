// Stand-in for the host platform's data model: ShellParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ShellParameter
    {
    }
}
