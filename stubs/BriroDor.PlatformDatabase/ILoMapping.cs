// Stand-in for the host platform's services: ILoMapping (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public interface ILoMapping
    {
        int AutoRule(double centerFrequency, double span, double rbw);
        int AutoRule_ACP(double freqLower, double freqUpper);
        int AutoRule_IQA(object bandwidth);
        int AutoRule_PhaseNoiseOptDefaultValue(int pathType);
        int AutoRule_RTSA(double span);
        global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1);
        LoModeMapping Mapping(object a0, object a1, double a2);
        global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3);
        global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3, global::BriroDor.Types.PNOMappingTable a4);
        global::Agilent.Physics.LOMode Mapping(global::BriroDor.Application.MeasurementSelect a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3, global::BriroDor.Types.PNOMappingTable a4);
        double BoundaryForBestPhaseNoise { get; set; }
        bool HasSpurAvoidance { get; set; }
        global::System.Collections.Generic.IEnumerable<global::Agilent.Physics.LOMode> PhaseNoiseLOModeTable { get; set; }
        double PhaseNoiseMaxDriveLevel { get; set; }
        bool PhaseNoiseOverDrive { get; set; }
    }
}
