// Stand-in for the host platform's services: MacLseqMeasBase (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// OnClientBufferReady raises ClientBufferReady with empty arguments.
    /// </summary>
    public class MacLseqMeasBase : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler ClientBufferReady;
        protected virtual void OnClientBufferReady() => ClientBufferReady?.Invoke(this, System.EventArgs.Empty);
        public bool AutoRfRangeMode { get; set; }
        public double RFIOLoss { get; set; }
        public bool UseMPAdapter { get; set; }
    }
}
