// Stand-in for the host platform's services: Diagram (MeasCore.Data.Backus).
namespace MeasCore.Data.Backus
{
    public class Diagram
    {
    }
}
