// Stand-in for the host platform's data model: AcquisitionDescriptorFactory (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AcquisitionDescriptorFactory
    {
        public static global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor NewAcquisition(global::BriroDor.MAC.Sequencer.SequenceDescriptor sequence, int acquisitionNumber, global::BriroDor.Types.ListSequencerRadioStandard radioStandard, double frequency, int p4, double peakPower, double expectedPower, global::Keysight.SA.Data.ListSequencerInstrumentGain p7, double p8, double p9, double acquisitionDuration, global::BriroDor.Types.ListSequencerTriggerInput p11, double p12, double p13, int p14, double p15, double p16, int p17) { return new global::BriroDor.MAC.Sequencer.WLANAcquisitionDescriptor { AcquisitionNumber = acquisitionNumber, RadioStandard = radioStandard, Frequency = frequency, PeakPower = peakPower, ExpectedPower = expectedPower, AcquisitionDuration = acquisitionDuration }; }
        public static global::BriroDor.MAC.Sequencer.AcquisitionDescriptor NewAcquisition(global::BriroDor.MAC.Sequencer.SequenceDescriptor sequence, int acquisitionNumber, global::Keysight.SA.Data.ListSequencerRadioBand radioBand, global::BriroDor.Types.ListSequencerRadioStandard radioStandard, global::BriroDor.Types.RadioDevice radioDevice, double frequency, int averageCount, double peakPower, global::Keysight.SA.Data.ListSequencerInstrumentGain p8, double p9, double transitionTime, double acquisitionDuration, global::BriroDor.Types.ListSequencerTriggerInput triggerSource, double triggerLevel, double triggerDelay, int p15, global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput outputTrigger, double p17, double p18, int p19, global::BriroDor.Types.MultiportAdapterInputPort mpAdapterInputPort, bool mpAdapterPreamp, global::BriroDor.Types.ListSequencerCooperationType cooperationType, global::BriroDor.Types.RfInputPort p23, global::BriroDor.MAC.Sequencer.ModeInterfaceBase p24)
        {
            // The acquisition as the list sequencer keeps it: number, band, standard, device, frequency, averages,
            // peak power, transition time, duration, trigger and the rest of its settings.
            return new global::BriroDor.MAC.Sequencer.AcquisitionDescriptor
            {
                AcquisitionNumber = acquisitionNumber, RadioBand = radioBand, RadioStandard = radioStandard, RadioDevice = radioDevice, Frequency = frequency, AverageCount = averageCount, PeakPower = peakPower,
                TransitionTime = transitionTime, AcquisitionDuration = acquisitionDuration, TriggerSource = triggerSource, TriggerLevel = triggerLevel, TriggerDelay = triggerDelay, OutputTrigger = outputTrigger,
                MPAdapterInputPort = mpAdapterInputPort, MPAdapterPreamp = mpAdapterPreamp, CooperationType = cooperationType,
            };
        }
    }
}
