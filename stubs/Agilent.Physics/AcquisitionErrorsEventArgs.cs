// Stand-in for the host platform's physics and hardware layer: AcquisitionErrorsEventArgs (Agilent.Physics).
namespace Agilent.Physics
{
    public class AcquisitionErrorsEventArgs : System.EventArgs
    {
        public System.Collections.Generic.IEnumerable<Keysight.SA.Data.PhysicsInformation> Errors { get; set; }
    }
}
