// Stand-in for the host platform's data model: ConvertNonlinearAmplitude (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ConvertNonlinearAmplitude
    {
    }
}
