// Stand-in for the host platform's measurement engines: SAInputOutputProperties (BriroDor.MAC), the input and
// output settings an engine runs with. They start as a copy of the system's current settings, which the
// measurement may then change for its own acquisition.
namespace BriroDor.MAC
{
    public class SAInputOutputProperties
    {
        public BriroDor.Types.AnalogOutMode AnalogOut { get; set; }
        public bool AnalogOutConflict { get; set; }
        public double AuxIFFreq { get; set; }
        public BriroDor.Types.AuxIFOutMode AuxIFOut { get; set; }
        public bool DCCoupled { get; set; }
        public BriroDor.PlatformDatabase.ExtRefLockBwType ExternalReferenceFreqLockBW { get; set; }
        public double ExternalReferenceFrequency { get; set; }
        public BriroDor.Types.ReferenceOscillator FrequencyReferenceSource { get; set; }
        public BriroDor.Types.RfInputPort RFInputPort { get; set; }
        public BriroDor.Types.RFSignalInput RFSignalInput { get; set; }
        public BriroDor.Types.TrigOutMode Trigger1Out { get; set; }
        public BriroDor.Types.Slope Trigger1OutPolarity { get; set; }
        public BriroDor.Types.TrigOutMode Trigger2Out { get; set; }
        public BriroDor.Types.Slope Trigger2OutPolarity { get; set; }

        public void CopySystemParameterValues()
        {
            var system = SAInputOutputCurrentProxy.SystemCurrentPropertyValues ?? Keysight.SA.Data.SystemInputOutputPropertiesMaster.Instance;
            if (system == null) return;
            if (system.DCCoupled is bool dc) DCCoupled = dc;
            if (system.ExternalReferenceFrequency is double f) ExternalReferenceFrequency = f;
            if (system.FrequencyReferenceSource is BriroDor.Types.ReferenceOscillator r) FrequencyReferenceSource = r;
            if (system.RFSignalInput is BriroDor.Types.RFSignalInput s) RFSignalInput = s;
            if (system.RFInputPort is BriroDor.Types.RfInputPort p) RFInputPort = p;
        }
    }
}
