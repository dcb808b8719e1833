// Stand-in for the host platform's data model: ImpedanceParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ImpedanceParameter
    {
    }
}
