// Stand-in for the host platform's services: DirectIO (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class DirectIO
    {
        public void Close() { }
        public void Dispose() { }
        public string Read() => default;
        public void WriteLine(string a0) { }
        public string Address { get; set; }
        public global::BriroDor.Types.VisaInterfaceType HardwareInterfaceType { get; set; }
        public int Timeout { get; set; }
        public DirectIO(string a0) { }
        public DirectIO(string a0, bool a1) { }
        public DirectIO() { }
    }
}
