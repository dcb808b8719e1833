// Stand-in for the host platform's services: ImpedanceDataElement (Keysight.Dca.Hooks).
namespace Keysight.Dca.Hooks
{
    public class ImpedanceDataElement
    {
        public ImpedanceDataElement(int value, object accuracy) { }
        public ImpedanceDataElement() { }
    }
}
