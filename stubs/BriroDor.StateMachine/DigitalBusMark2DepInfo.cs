// Stand-in for the host platform's services: DigitalBusMark2DepInfo (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class DigitalBusMark2DepInfo
    {
        public DigitalBusMark2DepInfo(object a0) { }
        public DigitalBusMark2DepInfo() { }
    }
}
