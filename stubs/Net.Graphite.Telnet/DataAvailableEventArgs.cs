// Stand-in for the host platform's services: DataAvailableEventArgs (Net.Graphite.Telnet).
namespace Net.Graphite.Telnet
{
    public class DataAvailableEventArgs : System.EventArgs
    {
        public string Data { get; set; }
    }
}
