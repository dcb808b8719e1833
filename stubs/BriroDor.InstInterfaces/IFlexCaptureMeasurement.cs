// Stand-in for the host platform's data model: IFlexCaptureMeasurement (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IFlexCaptureMeasurement
    {
        void AcquisitionSetupCmd(int acqNumber, global::BriroDor.Types.ListSequencerRadioStandard radioStandard, global::Keysight.SA.Data.ListSequencerRadioBand radioBand, global::BriroDor.Types.RadioDevice radioDevice, double frequency, int averageNumber, double peakPower, global::Keysight.SA.Data.ListSequencerInstrumentGain instrumentGain, double transitionTime, double duration, global::BriroDor.Types.ListSequencerTriggerInput inputTrigger, double inputTriggerLevel, double inputTriggerDelay, global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput outputTrigger, double elecAtten, global::BriroDor.Types.MultiportAdapterInputPort mpAdapterInputPort, bool mpAdapterInputPreamp, global::BriroDor.Types.ListSequencerCooperationType cooperationType, global::BriroDor.Types.RfInputPort acqSignalInputPort, bool throwException);
        void AcquisitionSetupQuery(int acqNumber, ref global::BriroDor.Types.ListSequencerRadioStandard radioStandard, ref global::Keysight.SA.Data.ListSequencerRadioBand radioBand, ref global::BriroDor.Types.RadioDevice radioDevice, ref double frequency, ref int averageNumber, ref double peakPower, ref global::Keysight.SA.Data.ListSequencerInstrumentGain instrumentGain, ref double transitionTime, ref double duration, ref global::BriroDor.Types.ListSequencerTriggerInput inputTrigger, ref double inputTriggerLevel, ref double inputTriggerDelay, ref global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput outputTrigger, ref double elecAtten, ref global::BriroDor.Types.MultiportAdapterInputPort mpAdapterInputPort, ref bool mpAdapterInputPreamp, ref global::BriroDor.Types.ListSequencerCooperationType cooperationType, ref global::BriroDor.Types.RfInputPort acqSignalInputPort);
        void AnalysisStepSetupCmd(int acqNumber, int stepNumber, double offset, double interval, int measBitmap, double expectedPower, bool throwException);
        void AnalysisStepSetupQuery(int acqNumber, int stepNumber, ref double offset, ref double interval, ref int measBitmap, ref double expectedPower);
        global::Keysight.SA.Data.DataDictionary DataDictionary { get; set; }
    }
}
