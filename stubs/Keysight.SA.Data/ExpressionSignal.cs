// Stand-in for the host platform's data model: ExpressionSignal (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExpressionSignal
    {
    }
}
