// Stand-in for the host platform's data model: SystemInputOutputPropertiesMaster (Keysight.SA.Data), the
// instrument-wide input/output settings (signal input, port, coupling, frequency reference).
namespace Keysight.SA.Data
{
    public class SystemInputOutputPropertiesMaster
    {
        public bool DCCoupled { get; set; }
        public double ExternalReferenceFrequency { get; set; }
        public global::BriroDor.Types.ReferenceOscillator FrequencyReferenceSource { get; set; }
        public static global::Keysight.SA.Data.SystemInputOutputPropertiesMaster Instance { get; set; } = new SystemInputOutputPropertiesMaster();
        public global::BriroDor.Types.RFSignalInput RFSignalInput { get; set; }
        public global::BriroDor.Types.RfInputPort RFInputPort { get; set; }
    }
}
