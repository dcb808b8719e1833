// Stand-in for the host platform's data model: SignalProcessing (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SignalProcessing
    {
    }
}
