// Stand-in for the host platform's data model: IFlexCaptureMeasurement (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IFlexCaptureMeasurement
    {
        void AcquisitionSetupCmd(int p0, global::BriroDor.Types.ListSequencerRadioStandard p1, global::Keysight.SA.Data.ListSequencerRadioBand p2, global::BriroDor.Types.RadioDevice p3, double p4, int p5, double p6, global::Keysight.SA.Data.ListSequencerInstrumentGain p7, double p8, double p9, global::BriroDor.Types.ListSequencerTriggerInput p10, double p11, double p12, global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput p13, double p14, global::BriroDor.Types.MultiportAdapterInputPort p15, bool p16, global::BriroDor.Types.ListSequencerCooperationType p17, global::BriroDor.Types.RfInputPort p18, bool p19);
        void AcquisitionSetupQuery(int p0, ref global::BriroDor.Types.ListSequencerRadioStandard p1, ref global::Keysight.SA.Data.ListSequencerRadioBand p2, ref global::BriroDor.Types.RadioDevice p3, ref double p4, ref int p5, ref double p6, ref global::Keysight.SA.Data.ListSequencerInstrumentGain p7, ref double p8, ref double p9, ref global::BriroDor.Types.ListSequencerTriggerInput p10, ref double p11, ref double p12, ref global::Keysight.Ccl.Api.UI.ListSequencerTriggerOutput p13, ref double p14, ref global::BriroDor.Types.MultiportAdapterInputPort p15, ref bool p16, ref global::BriroDor.Types.ListSequencerCooperationType p17, ref global::BriroDor.Types.RfInputPort p18);
        void AnalysisStepSetupCmd(int p0, int p1, double p2, double p3, int p4, double p5, bool p6);
        void AnalysisStepSetupQuery(int p0, int p1, ref double p2, ref double p3, ref int p4, ref double p5);
        global::Keysight.SA.Data.DataDictionary DataDictionary { get; set; }
    }
}
