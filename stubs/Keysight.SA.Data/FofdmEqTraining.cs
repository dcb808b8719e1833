// Stand-in for the host platform's data model: FofdmEqTraining (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FofdmEqTraining
    {
    }
}
