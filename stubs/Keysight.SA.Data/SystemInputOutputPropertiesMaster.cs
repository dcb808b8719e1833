// Stand-in for the host platform's data model: SystemInputOutputPropertiesMaster (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SystemInputOutputPropertiesMaster
    {
        public object DCCoupled { get; set; }
        public object ExternalReferenceFrequency { get; set; }
        public object FrequencyReferenceSource { get; set; }
        public static global::Keysight.SA.Data.SystemInputOutputPropertiesMaster Instance { get; set; }
        public object RFSignalInput { get; set; }
        public object RFInputPort { get; set; }
    }
}
