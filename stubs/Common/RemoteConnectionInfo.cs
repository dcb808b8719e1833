// Stand-in for the host platform's services: one remote analyzer the remote connection manager
// lists (Common): its address, whether it is selected, and what it reported about itself.
namespace Common
{
    public class RemoteConnectionInfo
    {
        public string IP { get; set; }
        public bool Selected { get; set; }
        public object RemoteInfo { get; set; }
    }
}
