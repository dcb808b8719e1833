// Stand-in for the host platform's services: TelnetWrapper (De.Mud.Telnet).
namespace De.Mud.Telnet
{
    public class TelnetWrapper
    {
        public event global::System.EventHandler DataAvailable;
        public event global::System.EventHandler Disconnected;
        public void Close() { }
        public void Connect() { }
        public void Receive() { }
        public void Send(object a0) { }
        public object CRLF { get; set; }
        public string Hostname { get; set; }
        public int Port { get; set; }
        public string TerminalType { get; set; }
    }
}
