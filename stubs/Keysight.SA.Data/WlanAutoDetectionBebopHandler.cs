// Stand-in for the host platform's data model: WlanAutoDetectionBebopHandler (Keysight.SA.Data), the
// WLAN radio-standard detector run on the analysis server: its inputs and results are named
// variables; it runs only while enabled.
namespace Keysight.SA.Data
{
    public class WlanAutoDetectionBebopHandler
    {
        public WlanAutoDetectionBebopHandler(global::BriroDor.InstInterfaces.IBebopServer bebopServer) { BebopServer = bebopServer; }

        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; }
        public bool Enabled { get; set; }
        public global::BriroDor.MAC.IVariables Variables { get; } = new global::BriroDor.MAC.MacVariables();
        public void Initialize(object parent) { }
        public void Setup() { }
        public void Execute() { }
    }
}
