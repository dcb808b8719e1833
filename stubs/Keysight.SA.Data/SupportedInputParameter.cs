// Stand-in for the host platform's data model: SupportedInputParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SupportedInputParameter
    {
    }
}
