// Stand-in for the host platform's services: DirectIO (Agilent.TMFrameworkInternal.InstrumentIO), a VISA
// session. The only instrument on this machine is the simulated power meter (SimulatedPowerMeter); opening
// any other resource fails as VISA does when it finds none.
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class DirectIO
    {
        string _answer;
        public void Close() { }
        public void Dispose() { }
        public string Read()
        {
            if (_answer == null) throw new global::BriroDor.InstInterfaces.VisaException();
            string answer = _answer;
            _answer = null;
            return answer;
        }
        public void WriteLine(string command) { _answer = SimulatedPowerMeter.Execute(command); }
        public string Address { get; set; }
        public global::BriroDor.Types.VisaInterfaceType HardwareInterfaceType { get; set; }
        public int Timeout { get; set; }
        public DirectIO(string address) : this(address, true) { }
        public DirectIO(string address, bool a1)
        {
            if (!SimulatedPowerMeter.IsAt(address)) throw new global::BriroDor.InstInterfaces.VisaException();
            Address = SimulatedPowerMeter.Address;
            HardwareInterfaceType = global::BriroDor.Types.VisaInterfaceType.USB;
        }
        public DirectIO() { }
    }
}
