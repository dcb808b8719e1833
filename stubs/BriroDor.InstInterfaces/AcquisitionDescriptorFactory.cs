// Stand-in for the host platform's data model: AcquisitionDescriptorFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AcquisitionDescriptorFactory
    {
        public static global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor NewAcquisition(global::BriroDor.MAC.Sequencer.SequenceDescriptor p0, int p1, global::BriroDor.Types.ListSequencerRadioStandard p2, double p3, int p4, double p5, double p6, global::Keysight.SA.Data.ListSequencerInstrumentGain p7, double p8, double p9, double p10, global::BriroDor.Types.ListSequencerTriggerInput p11, double p12, double p13, int p14, double p15, double p16, int p17) { return new global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor { AcquisitionNumber = p1, RadioStandard = p2, Frequency = p3, PeakPower = p5, ExpectedPower = p6, AcquisitionDuration = p10 }; }
        public static global::BriroDor.MAC.Sequencer.AcquisitionDescriptor NewAcquisition(global::BriroDor.MAC.Sequencer.SequenceDescriptor p0, int p1, global::Keysight.SA.Data.ListSequencerRadioBand p2, global::BriroDor.Types.ListSequencerRadioStandard p3, global::BriroDor.Types.RadioDevice p4, double p5, int p6, double p7, global::Keysight.SA.Data.ListSequencerInstrumentGain p8, double p9, double p10, double p11, global::BriroDor.Types.ListSequencerTriggerInput p12, double p13, double p14, int p15, global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput p16, double p17, double p18, int p19, global::BriroDor.Types.MultiportAdapterInputPort p20, bool p21, global::BriroDor.Types.ListSequencerCooperationType p22, global::BriroDor.Types.RfInputPort p23, global::BriroDor.MAC.Sequencer.ModeInterfaceBase p24)
        {
            // The acquisition as the list sequencer keeps it: number, band, standard, device, frequency, averages,
            // peak power, transition time, duration, trigger and the rest of its settings.
            return new global::BriroDor.MAC.Sequencer.AcquisitionDescriptor
            {
                AcquisitionNumber = p1, RadioBand = p2, RadioStandard = p3, RadioDevice = p4, Frequency = p5, AverageCount = p6, PeakPower = p7,
                TransitionTime = p10, AcquisitionDuration = p11, TriggerSource = p12, TriggerLevel = p13, TriggerDelay = p14, OutputTrigger = p16,
                MPAdapterInputPort = p20, MPAdapterPreamp = p21, CooperationType = p22,
            };
        }
    }
}
