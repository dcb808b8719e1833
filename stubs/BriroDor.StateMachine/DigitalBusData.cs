// Stand-in for the host platform's services: DigitalBusData (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class DigitalBusData
    {
    }
}
